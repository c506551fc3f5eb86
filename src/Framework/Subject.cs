/*
 * A minimal observer list: Attach stores a callback at most once, Notify calls every attached
 * callback in the order they were attached, and Detach removes a callback.
 */
using System;
using System.Collections.Generic;

namespace Framework
{
	public class Subject<T>
	{
		public delegate void nFunc(T notifyEvent);

		public delegate void AttachFunc(nFunc func);
		public delegate void DetachFunc(nFunc func);

		private List<nFunc> m_attachedFunctions = new List<nFunc> ();

		public void Attach(nFunc func)
		{
			// A callback that is already attached is ignored, so one Notify calls it at most once.
			if (!m_attachedFunctions.Contains(func))
			{
				m_attachedFunctions.Add(func);
			}
		}

		public void Notify(T notifyEvent)
		{
			foreach(nFunc funcToInvoke in m_attachedFunctions)
			{
				funcToInvoke(notifyEvent);
			}
		}

		public void Detach(nFunc func)
		{
			if (m_attachedFunctions.Contains(func))
			{
				m_attachedFunctions.Remove(func);
			}
		}
	}
}
