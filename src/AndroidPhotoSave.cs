/*
 * Saves an existing image file on Android into the shared photo gallery by making Java calls
 * through Unity's JNI bridge. SaveToPhotos fills a ContentValues with title, display name,
 * description, three timestamps, the PNG MIME type and the file path. It removes any gallery row
 * already tied to that path, then inserts the new row through the current activity's content
 * resolver. Each MediaStore column is written only if its constant reads back as a usable name.
 * Every Java handle is released in a finally block, so they are freed even when a call throws.
 */
using System;
using System.IO;
using UnityEngine;

public class AndroidPhotoSave
{
	public static void SaveToPhotos(string path, string title, string displayName, string description)
	{
		// https://github.com/googlesamples/android-RuntimePermissions/issues/1#issue-62318842
		// https://code.google.com/p/android/issues/detail?id=64161
		// https://stackoverflow.com/a/9778533

		var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var MediaStoreImagesMedia = new AndroidJavaClass("android.provider.MediaStore$Images$Media");
		var MediaStoreMediaColumns = new AndroidJavaClass("android.provider.MediaStore$MediaColumns");

		var currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		var contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");

		var contentValues = new AndroidJavaObject("android.content.ContentValues");
		// The timestamp is boxed as a java.lang.Integer so the put call on ContentValues finds a
		// Java overload that takes an object value.
		var secondsSinceEpoch = new AndroidJavaObject("java.lang.Integer", Timestamp());
		AndroidJavaObject imagesMediaInstance = null;

		try {
			var MediaStoreImagesMediaTitle = MediaStoreImagesMedia.GetStatic<string>("TITLE");
			var MediaStoreImagesMediaDisplayName = MediaStoreImagesMedia.GetStatic<string>("DISPLAY_NAME");
			var MediaStoreImagesMediaDescription = MediaStoreImagesMedia.GetStatic<string>("DESCRIPTION");
			var MediaStoreImagesMediaDateAdded = MediaStoreImagesMedia.GetStatic<string>("DATE_ADDED");			
			var MediaStoreImagesMediaDateTaken = MediaStoreImagesMedia.GetStatic<string>("DATE_TAKEN");
			var MediaStoreImagesMediaDateModified = MediaStoreImagesMedia.GetStatic<string>("DATE_MODIFIED");
			var MediaStoreImagesMediaMimeType = MediaStoreImagesMedia.GetStatic<string>("MIME_TYPE");
			var MediaStoreMediaColumnsData = MediaStoreMediaColumns.GetStatic<string>("DATA");

			if (!IsStringNull(MediaStoreImagesMediaTitle)) {
				contentValues.Call("put", MediaStoreImagesMediaTitle, title);
			}
			
			if (!IsStringNull(MediaStoreImagesMediaDisplayName)) {
				contentValues.Call("put", MediaStoreImagesMediaDisplayName, displayName);
			}
			
			if (!IsStringNull(MediaStoreImagesMediaDescription)) { 
				contentValues.Call("put", MediaStoreImagesMediaDescription, description);
			}

			if (!IsStringNull(MediaStoreImagesMediaDateAdded)) { 
				contentValues.Call("put", MediaStoreImagesMediaDateAdded, secondsSinceEpoch);
			}

			if (!IsStringNull(MediaStoreImagesMediaDateTaken)) { 
				contentValues.Call("put", MediaStoreImagesMediaDateTaken, secondsSinceEpoch);
			}
	
			if (!IsStringNull(MediaStoreImagesMediaDateModified)) { 
				contentValues.Call("put", MediaStoreImagesMediaDateModified, secondsSinceEpoch);
			}

			if (!IsStringNull(MediaStoreImagesMediaMimeType)) { 
				// The MIME type is always image/png, so the file at path is expected to be a PNG.
				contentValues.Call("put", MediaStoreImagesMediaMimeType, "image/png");
			}

			if (!IsStringNull(MediaStoreMediaColumnsData)) { 
				contentValues.Call("put", MediaStoreMediaColumnsData, path);
			}

			// The file is moved aside while the old gallery row for the same path is deleted, so
			// that deleting the row cannot take the image with it. It is moved back before the new
			// row is inserted.
			var tempPath = path + "_temp";
			File.Move(path, tempPath);
			try {
				imagesMediaInstance = MediaStoreImagesMedia.GetStatic<AndroidJavaObject>("EXTERNAL_CONTENT_URI");
				contentResolver.Call<int>("delete", imagesMediaInstance, MediaStoreMediaColumnsData + "=?", new string[] { path });
			} finally {
				File.Move(tempPath, path);
			}
			
			contentResolver.Call<AndroidJavaObject>("insert", imagesMediaInstance, contentValues);

		} finally {
			UnityPlayer.Dispose();
			MediaStoreImagesMedia.Dispose();
			MediaStoreMediaColumns.Dispose();
			currentActivity.Dispose();
			contentResolver.Dispose();
			contentValues.Dispose();
			secondsSinceEpoch.Dispose();	
			
			// This handle is still null if a call before the content URI lookup threw, so it is
			// disposed only when it was set.
			if (imagesMediaInstance != null) {
				imagesMediaInstance.Dispose();
			}
		}

		// https://unity3d.com/learn/tutorials/topics/mobile-touch/native-plugins-android?playlist=17141
	}

	/// <summary>
	/// A column name counts as missing if it is null, empty or contains "null" in any case. For
	/// example "NULL" returns true, and that column is then left out of the row.
	/// </summary>
	private static bool IsStringNull(string s) {
		if (s == null) return true;
		if (s.Length == 0) return true;
		if (s.ToLower().Contains("null")) return true;
		return false;
	}

	/// <summary>
	/// Returns whole seconds since 1970-01-01 UTC. The fraction is dropped by the int cast.
	/// </summary>
	private static int Timestamp()
	{
		DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		return  (int)(DateTime.UtcNow - epochStart).TotalSeconds;
	}

}
