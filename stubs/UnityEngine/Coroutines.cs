// Stand-in for the Unity engine (UnityEngine): coroutines and their yield instructions, on the stand-in clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal int yieldFrame;
		internal double resumeAt;
		internal bool done;
	}

	internal static class Scheduler
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		const double Epsilon = 1e-5;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (owner.go.isAsset || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.done)
				return;
			if (!more)
			{
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			c.waitFor = y;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null)
				c.resumeAt = Time.timeExact + w.seconds;
			IEnumerator nested = y as IEnumerator;
			if (nested != null)
				c.waitFor = Start(c.owner, nested, null);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.yieldFrame)
				return false;
			if (c.waitFor is WaitForSeconds)
				return Time.timeExact + Epsilon >= c.resumeAt;
			Coroutine inner = c.waitFor as Coroutine;
			if (inner != null)
				return inner.done;
			WWW www = c.waitFor as WWW;
			if (www != null)
				return www.isDone;
			// A null yield, a WaitForFixedUpdate and any other value all resume in the next
			// frame's Tick, after Update, whereas Unity resumes WaitForFixedUpdate after
			// FixedUpdate.
			return true;
		}

		internal static void Tick()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
					Finish(c);
				else if (Ready(c))
					Step(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in running.ToArray())
				if (c.owner == (object)owner && which(c))
					Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			Stop(owner, c => true);
		}

		internal static void Clear()
		{
			running.Clear();
		}
	}
}
