// Stand-in for the engine's physics: box colliders (centred on their object, not rotated), the
// nearest hit of a ray, rigid bodies without gravity moved each physics step, and OnTriggerEnter
// when a moving body's path enters another enabled collider.
using System;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
	public enum ForceMode { Force, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;

		/// <summary>Distance along the segment at which it enters the box, or -1 if it does not.</summary>
		internal float Entry(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 c = transform.position;
			float fMin = 0f, fMax = maxDistance;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 };
			float[] hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				fMin = Math.Max(fMin, Math.Min(t1, t2));
				fMax = Math.Min(fMax, Math.Max(t1, t2));
				if (fMin > fMax) return -1;
			}
			bool bInside = o[0] > lo[0] && o[0] < hi[0] && o[1] > lo[1] && o[1] < hi[1] && o[2] > lo[2] && o[2] < hi[2];
			return bInside ? -1 : fMin;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// The mass is 1.
			velocity += mode == ForceMode.VelocityChange ? force : force * World.FixedTime;
		}

		/// <summary>Bodies do not spin here, so the force acts as if at the centre.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
		}

		internal void Step(float dt)
		{
			Vector3 vFrom = transform.position, vMove = velocity * dt;
			transform.position = vFrom + vMove;
			Collider own = GetComponent<Collider>();
			float fLength = vMove.magnitude;
			if (own == null || !own.enabled || fLength < 1e-6f) return;
			var entered = new List<(float, Collider)>();
			foreach (Collider col in World.Live<Collider>())
			{
				if (col == own || !col.enabled) continue;
				float f = col.Entry(vFrom, vMove / fLength, fLength);
				if (f >= 0) entered.Add((f, col));
			}
			entered.Sort((a, b) => a.Item1.CompareTo(b.Item1));
			foreach (var (_, col) in entered)
				if (own.enabled && !gameObject.mDestroyed) World.Send(gameObject, "OnTriggerEnter", col);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 vDir = Vector3.Normalize(direction);
			float fBest = float.MaxValue;
			foreach (Collider col in World.Live<Collider>())
			{
				if (!col.enabled) continue;
				float f = col.Entry(origin, vDir, maxDistance);
				if (f >= 0 && f < fBest)
				{
					fBest = f;
					hitInfo.point = origin + vDir * f;
					hitInfo.transform = col.transform;
				}
			}
			return fBest < float.MaxValue;
		}
	}
}
