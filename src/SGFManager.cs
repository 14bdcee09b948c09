/*
 * Keeps one persistent container GameObject and lazily creates each manager component as a named
 * child of it, caching one component per type. GetContainer attaches the SGFManager itself to that
 * container. Managers call GetContainerComponent from their own GetManager. Once the shared
 * shutdown flag is set nothing new is created, and callers get the cached instance or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SGFManager : SGFSingletonBehaviour
{
	private static readonly string ContainerGameObjectName = "SGF Managers";

	private static GameObject _containerGameObject;
	/// <summary>
	/// One entry per component type; RemoveFrameworkComponent drops an entry so the next request
	/// builds a fresh object.
	/// </summary>
	private static Dictionary<Type, MonoBehaviour> _containerComponentsMap = new Dictionary<Type, MonoBehaviour>();
	private static SGFManager _instance;

	private SGFManager()
	{
	}

	#region Public Methods

	public static SGFManager GetContainer()
	{
		if (!_shuttingDown)
		{
			if (_instance == null)
			{
				GameObject managerContainer = GetContainerGameObject();

				if (managerContainer != null)
				{
					_instance = managerContainer.AddComponent<SGFManager>();
					if (_instance == null)
					{
						Debug.LogError("SGFManagers singleton instance creation failed!");
					}
				}
			}
		}
		return _instance;
	}

	#endregion

	#region Internal Methods

	internal TComponent GetContainerComponent<TComponent>()
		where TComponent : MonoBehaviour
	{
		TComponent component = null;
		if (!_shuttingDown)
		{
			Type componentType = typeof(TComponent);

			MonoBehaviour storedComponent = null;
			try
			{
				if (!_containerComponentsMap.TryGetValue(componentType, out storedComponent))
				{
					GameObject container = GetContainerGameObject();

					string componentName = componentType.ToString();
					// Example: NormerixUtilityNetwork.GoalsManager becomes GoalsManager; a name
					// without a dot, or ending in one, is kept whole.
					int propertyNameIndex = componentName.LastIndexOf('.');
					if ((propertyNameIndex > -1) && ((propertyNameIndex + 1) < componentName.Length))
					{
						// Add/return component as child  to #SGFManagers and use class name (no module name) as its name. 
						//
						componentName = componentName.Substring(propertyNameIndex + 1);
					}

					GameObject componentObject = new GameObject(componentName);
					component = componentObject.AddComponent<TComponent>();
					componentObject.transform.parent = container.transform;
					// Kept across scene loads, like the container.
					DontDestroyOnLoad(componentObject);

					_containerComponentsMap.Add(componentType, component);
				}
				else
				{
					component = storedComponent as TComponent;
				}
			}
			catch (Exception e)
			{
				// On failure the error is logged and null is returned, or the component if it was
				// created before the exception.
				Debug.LogError("SGFManager component retrieval/creation failed! Exception: " + e);
			}
		}
		return component;
	}

	internal void RemoveFrameworkComponent<TComponent>()
		where TComponent : MonoBehaviour
	{
		Type componentType = typeof(TComponent);

		MonoBehaviour storedComponent = null;
		try
		{
			if ((_containerComponentsMap != null) && _containerComponentsMap.TryGetValue(componentType, out storedComponent))
			{
				_containerComponentsMap.Remove(componentType);
				if (storedComponent != null)
				{
					// Destroys the whole child object; if the component derives from
					// SGFSingletonBehaviour, its OnDestroy sets the shared shutdown flag.
					Destroy(storedComponent.gameObject);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("SGFManager component removal failed! Exception: " + e);
		}
	}

	#endregion

	#region Private Methods

	private static GameObject GetContainerGameObject()
	{
		if (!_shuttingDown)
		{
			if (_containerGameObject == null)
			{
				// Reuses a container already in the scene by name before creating one.
				_containerGameObject = GameObject.Find(ContainerGameObjectName);
				if (_containerGameObject == null)
				{
					_containerGameObject = new GameObject(ContainerGameObjectName);
					DontDestroyOnLoad(_containerGameObject);
				}
			}
		}
		return _containerGameObject;
	}

	#endregion
}
