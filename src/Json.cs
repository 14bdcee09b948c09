/*
 * The SGF framework's JSON helper. Encode and Decode hand the text itself to Newtonsoft.Json;
 * Decode gives List<object> for arrays and Dictionary<string, object> for objects (numbers as long
 * or double). Deserialize fills a new T from such a dictionary through its properties and fields,
 * private setters included, leaving out members marked [SerializationIgnore].
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Json
{
	private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static string Encode(object obj)
	{
		return JsonConvert.SerializeObject(obj);
	}

	public static object Decode(string json)
	{
		// Keep date-like text as plain strings.
		JsonTextReader reader = new JsonTextReader(new StringReader(json));
		reader.DateParseHandling = DateParseHandling.None;
		return ToObject(JToken.ReadFrom(reader));
	}

	public static T Deserialize<T>(Dictionary<string, object> data) where T : new()
	{
		if (data == null)
			return default(T);

		object result = Activator.CreateInstance(typeof(T), true);
		foreach (KeyValuePair<string, object> entry in data)
		{
			PropertyInfo property = typeof(T).GetProperty(entry.Key, MemberFlags);
			FieldInfo field = typeof(T).GetField(entry.Key, MemberFlags);
			if (property != null && property.CanWrite && !property.IsDefined(typeof(SerializationIgnoreAttribute), true))
				property.SetValue(result, ConvertTo(entry.Value, property.PropertyType));
			else if (field != null && !field.IsDefined(typeof(SerializationIgnoreAttribute), true))
				field.SetValue(result, ConvertTo(entry.Value, field.FieldType));
		}
		return (T)result;
	}

	private static object ToObject(JToken token)
	{
		switch (token.Type)
		{
		case JTokenType.Array:
			return token.Select(ToObject).ToList();
		case JTokenType.Object:
			return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToObject(p.Value));
		case JTokenType.Integer:
			return token.Value<long>();
		case JTokenType.Float:
			return token.Value<double>();
		default:
			return ((JValue)token).Value;
		}
	}

	private static object ConvertTo(object value, Type type)
	{
		if (value == null || type.IsInstanceOfType(value))
			return value;

		type = Nullable.GetUnderlyingType(type) ?? type;
		if (type.IsEnum)
			return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
