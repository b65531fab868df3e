// Stand-in for the Unity engine's built-in components and assets (Camera, AudioSource,
// ParticleSystem, Animation, GUIText, GUITexture, TextMesh, Renderer, MeshFilter and the assets
// they hold). Not Unity itself: nothing is drawn or heard; each keeps the state its callers read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Camera : Behaviour {
	public float fieldOfView = 60;
	/// <summary>The enabled camera tagged MainCamera, or null.</summary>
	public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
	/// <summary>x and y in 0..1 across the view, z the distance in front of the camera.</summary>
	public Vector3 ViewportToWorldPoint(Vector3 v) {
		float height = 2 * v.z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2), width = height * Screen.width / Screen.height;
		return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * width, (v.y - 0.5f) * height, v.z);
	}
}

public class AudioClip : Object {
	public float length;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float pitch = 1;
	public bool loop;
	bool playing;
	float startedAt;
	public void Play() { playing = true; startedAt = Time.time; }
	public void Stop() => playing = false;
	/// <summary>True from Play until Stop or the end of the clip; a source without a clip plays nothing.</summary>
	public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);
}

public class ParticleSystem : Component {
	public bool isPlaying { get; private set; }
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}

public class Animation : Behaviour {
	public List<string> clipNames = new List<string>();
	/// <summary>The clip last played, or null.</summary>
	public string playing;
	public bool Play(string clipName) {
		if (!clipNames.Contains(clipName)) {
			Debug.LogError("No animation clip named " + clipName + " on " + name);
			return false;
		}
		playing = clipName;
		return true;
	}
}

/// <summary>A screen element placed by its transform's x and y (0..1 of the screen) plus pixelInset.</summary>
public class GUIElement : Behaviour {
	public Rect pixelInset;
	public Rect screenRect => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	/// <summary>Screen positions count from the lower left, as the mouse and touches do.</summary>
	public bool HitTest(Vector3 screenPosition) => enabled && gameObject.activeInHierarchy && screenRect.Contains(screenPosition);
}

public class GUIText : GUIElement {
	public string text = "";
}

public class GUITexture : GUIElement {
	public Texture texture;
	public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
}

public class TextMesh : Component {
	public string text = "";
}

public class Renderer : Behaviour {
	public Material material;
	/// <summary>The mesh's bounds in the world, axis-aligned.</summary>
	public Bounds bounds {
		get {
			var filter = GetComponent<MeshFilter>();
			Bounds mesh = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : default;
			return Bounds.InWorld(transform, mesh.center, mesh.size);
		}
	}
}

public class MeshFilter : Component {
	public Mesh sharedMesh;
	public Mesh mesh => sharedMesh;
}

public class Mesh : Object {
	public Bounds bounds;
}

public class Material : Object { }
public class Texture : Object { }
public class Texture2D : Texture { }
}
