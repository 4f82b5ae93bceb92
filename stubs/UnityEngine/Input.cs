// Stand-in for UnityEngine's Time and Input, fed by the host through Engine.Frame and Input.SetMouse.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 1f / 3;

		internal static void Advance(float dt)
		{
			realtimeSinceStartup += dt;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool pressed, held, down, up;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// The touch count is always 0 here and GetTouch always throws, unlike Unity on a touch
		/// device, which reports the current touches.
		/// </summary>
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		/// <summary>
		/// Only button 0 is tracked; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static void SetMouse(Vector3 screenPos, bool pressed)
		{
			mousePosition = screenPos;
			Input.pressed = pressed;
		}

		internal static void Tick()
		{
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		internal static void Release()
		{
			pressed = held = down = up = false;
			mousePosition = acceleration = Vector3.zero;
		}
	}
}
