// Stand-in for Unity's Input, Touch and Camera (not Unity). The host drives the pointer with Engine.PointerDown/
// PointerMove/PointerUp (and keys with Engine.KeyPress); the next Engine.Step applies them and sends OnMouseDown,
// OnMouseDrag, OnMouseUp (and OnMouseUpAsButton) to the scripts on the collider hit. Screen and world coordinates are equal.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class Engine
	{
		public static void PointerDown(Vector3 screenPos) { Input.queue.Add(new KeyValuePair<int, Vector3>(0, screenPos)); }
		public static void PointerMove(Vector3 screenPos) { Input.queue.Add(new KeyValuePair<int, Vector3>(1, screenPos)); }
		public static void PointerUp(Vector3 screenPos) { Input.queue.Add(new KeyValuePair<int, Vector3>(2, screenPos)); }
		/// The key reads as GetKeyDown (and GetKey) during the next frame.
		public static void KeyPress(KeyCode key) { Input.keyQueue.Add(key); }
	}

	public static class Input
	{
		internal static List<KeyValuePair<int, Vector3>> queue = new List<KeyValuePair<int, Vector3>>();
		internal static List<KeyCode> keyQueue = new List<KeyCode>();
		static List<KeyValuePair<int, Vector3>> frameEvents = new List<KeyValuePair<int, Vector3>>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool held, down, up, moved, dragFrame;
		static Vector3 position, lastPosition;
		static GameObject mouseTarget;

		public static Vector3 mousePosition { get { return position; } }
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Only button 0 is ever pressed here, so any other button reads false, whereas Unity also
		/// reports the right and middle mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>
		/// The pointer doubles as a single touch with fingerId 0, so touchCount is at most 1 and
		/// multiTouchEnabled has no effect, whereas Unity reports no touches for a desktop mouse.
		/// </summary>
		public static int touchCount { get { return held || down || up ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch
			{
				fingerId = 0, position = position, deltaPosition = position - lastPosition,
				phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary
			};
		}

		internal static void BeginFrame()
		{
			down = up = moved = false;
			lastPosition = position;
			keysDown = new HashSet<KeyCode>(keyQueue);
			keyQueue.Clear();
			dragFrame = held;
			frameEvents = new List<KeyValuePair<int, Vector3>>(queue);
			queue.Clear();
			foreach (var e in frameEvents)
			{
				position = e.Value;
				if (e.Key == 0) { held = true; down = true; }
				else if (e.Key == 1) moved = true;
				else { held = false; up = true; }
			}
		}

		internal static void SendMouseEvents()
		{
			foreach (var e in frameEvents)
			{
				if (e.Key == 0)
				{
					var c = Physics.Pick(e.Value);
					mouseTarget = c == null ? null : c.gameObject;
					Send(mouseTarget, "OnMouseDown");
				}
				else if (e.Key == 2 && mouseTarget != null)
				{
					var target = mouseTarget;
					mouseTarget = null;
					Send(target, "OnMouseUp");
					var c = Physics.Pick(e.Value);
					if (c != null && c.gameObject == target) Send(target, "OnMouseUpAsButton");
				}
			}
			if (dragFrame && held && mouseTarget != null) Send(mouseTarget, "OnMouseDrag");
		}
		static void Send(GameObject go, string message)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.CallMessage(c, message);
		}

		internal static void ResetInput()
		{
			queue.Clear(); keyQueue.Clear(); frameEvents.Clear(); keysDown.Clear();
			held = down = up = moved = dragFrame = false;
			position = lastPosition = Vector3.zero;
			mouseTarget = null;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}
		public float orthographicSize { get; set; } = 5f;

		/// <summary>
		/// This returns the point unchanged whatever the camera's position, size or projection,
		/// where Unity transforms it through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward); }
	}
}
