// Stands in for the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, Resources, LayerMask, attributes and enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		internal static int frameCount;
		public static float timeScale = 1.0f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		internal static Vector3 s_mouse, s_lastMouse;
		internal static bool s_button, s_down, s_up;
		internal static List<KeyCode> s_keys = new List<KeyCode>();

		public static Vector3 mousePosition { get { return s_mouse; } }
		/// <summary>
		/// Only the left button is tracked; any other button never reports down or up.
		/// </summary>
		public static bool GetMouseButtonDown( int button ) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp( int button ) { return button == 0 && s_up; }
		public static bool GetKeyDown( KeyCode key ) { return s_keys.Contains( key ); }
		// Unity's mouse axes: the pointer's move this frame in pixels times the default sensitivity 0.1.
		public static float GetAxis( string axisName )
		{
			Vector3 move = ( s_mouse - s_lastMouse ) * 0.1f;
			// Any other axis name gives 0 here, where Unity throws for an axis that is not set up.
			return axisName == "Mouse X" ? move.x : axisName == "Mouse Y" ? move.y : 0.0f;
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public static class Application
	{
		/// <summary>
		/// Always the editor platform and always playing, whatever the machine.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.OSXEditor; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Only prints the address; nothing is opened.
		/// </summary>
		public static void OpenURL( string url ) { Console.WriteLine( "OpenURL: " + url ); }
		public static AsyncOperation LoadLevelAsync( string levelName ) { return EngineHost.QueueScene( levelName ); }
	}

	public static class Debug
	{
		public static void Log( object message ) { Console.WriteLine( message ); }
		public static void LogWarning( object message ) { Console.WriteLine( message ); }
		public static void LogError( object message ) { Console.WriteLine( message ); }
	}

	// Kept in a plain text file, one key a line: type letter, key and value split by tabs.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values = new Dictionary<string, object>();
		static string s_file;

		internal static void Open( string path )
		{
			s_file = path;
			s_values.Clear();
			if( path == null || !File.Exists( path ) ) return;
			foreach( string line in File.ReadAllLines( path ) )
			{
				string[] p = line.Split( new char[] { '\t' }, 3 );
				if( p.Length < 3 ) continue;
				s_values[p[1]] = p[0] == "i" ? int.Parse( p[2], CultureInfo.InvariantCulture ) : p[0] == "f" ? (object)float.Parse( p[2], CultureInfo.InvariantCulture ) : p[2];
			}
		}

		public static bool HasKey( string key ) { return s_values.ContainsKey( key ); }
		public static int GetInt( string key ) { object v; return s_values.TryGetValue( key, out v ) && v is int ? (int)v : 0; }
		public static float GetFloat( string key, float defaultValue ) { object v; return s_values.TryGetValue( key, out v ) && v is float ? (float)v : defaultValue; }
		public static string GetString( string key ) { return GetString( key, "" ); }
		public static string GetString( string key, string defaultValue ) { object v; return s_values.TryGetValue( key, out v ) && v is string ? (string)v : defaultValue; }
		public static void SetInt( string key, int value ) { Set( key, value ); }
		public static void SetFloat( string key, float value ) { Set( key, value ); }
		public static void SetString( string key, string value ) { Set( key, value ); }

		// Written on each change, so the values carry over between runs.
		static void Set( string key, object value )
		{
			s_values[key] = value;
			if( s_file == null ) return;
			List<string> lines = new List<string>();
			foreach( KeyValuePair<string, object> p in s_values )
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				lines.Add( type + "\t" + p.Key + "\t" + Convert.ToString( p.Value, CultureInfo.InvariantCulture ) );
			}
			File.WriteAllLines( s_file, lines );
		}
	}

	public static class Resources
	{
		// A prefab the host made, else a TextAsset of the file Resources/<path>.<any extension> beside the program.
		public static Object Load( string path )
		{
			GameObject prefab;
			if( EngineHost.s_prefabs.TryGetValue( path, out prefab ) && !prefab.m_destroyed ) return prefab;
			string full = Path.Combine( AppContext.BaseDirectory, "Resources", path );
			string dir = Path.GetDirectoryName( full );
			if( !Directory.Exists( dir ) ) return null;
			foreach( string file in Directory.GetFiles( dir, Path.GetFileName( full ) + ".*" ) )
			{
				TextAsset asset = new TextAsset();
				asset.name = Path.GetFileName( path );
				asset.text = File.ReadAllText( file );
				return asset;
			}
			return null;
		}
		/// <summary>
		/// Empty: nothing is unloaded.
		/// </summary>
		public static void UnloadUnusedAssets() {}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public struct LayerMask
	{
		static List<string> s_names = new List<string>( new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "" } );

		// Unity's built-in layers, then each new name numbered from 8 on its first use.
		public static int NameToLayer( string layerName )
		{
			// A name not yet known is added here, where Unity returns -1 for it.
			if( !s_names.Contains( layerName ) ) s_names.Add( layerName );
			return s_names.IndexOf( layerName );
		}
	}

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu( string menuName ) {}
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_type;
		public RequireComponent( Type requiredComponent ) { m_type = requiredComponent; }
	}

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute {}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8 }

	public enum KeyCode { None = 0, R = 114 }
}
