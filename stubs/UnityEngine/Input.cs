// Stand-in of the device: input, screen, system information and the Android bridge; the start
// sets what the player does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow, Return, Pause }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum SystemLanguage { English, German, French, Spanish, Russian, Japanese, Chinese, Korean, Unknown }

	public class Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public Vector3 gravity = new Vector3(0, -1, 0);
	}

	public static class Input
	{
		/// <summary>
		/// Keys held, and keys pressed this frame, by KeyCode name or by name ("joystick button 0").
		/// </summary>
		public static readonly HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>();
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static bool isGyroAvailable;
		public static Gyroscope gyro = new Gyroscope();
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString()); }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key.ToString()); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480, sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Phone", deviceName = "Phone", processorType = "ARMv7";
		public static int graphicsDeviceID, graphicsMemorySize = 256, graphicsPixelFillrate = 1000;
	}

	/// <summary>
	/// A Java object of the device, whose fields (and methods without arguments) the start sets.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }
		public T Call<T>(string methodName) { return (T)fields[methodName]; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>
		/// Static fields of the device's classes, by class name.
		/// </summary>
		public static readonly Dictionary<string, AndroidJavaObject> classes = new Dictionary<string, AndroidJavaObject>();
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) { return classes[className].Get<T>(fieldName); }
	}
}
