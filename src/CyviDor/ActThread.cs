/*
 * Runs a delegate repeatedly on a background thread with a sleep between calls, and keeps a static
 * registry of every instance so all can be closed or revived together. start creates the thread
 * and lets the loop call the delegate; stop only idles the loop; close makes it exit for good.
 * checkAll restarts any registered instance whose thread is no longer alive, such as one ended by
 * an exception from the delegate.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

namespace CyviDor {

	public class ActThread {
		
		public delegate void ExecuteDelegate();
		private int m_sleep;
		private ExecuteDelegate m_executor;
		private Thread m_thread;
		private ThreadStart m_threadStart;
		private bool m_isRunning;
		private bool m_isAvailable;
		
		private string m_name = String.Empty;
		
		/// <summary>
		/// Every constructed instance is added here and stays until closeAll clears the list.
		/// </summary>
		private static List<ActThread> m_threads = new List<ActThread>();
		
		public ActThread(ExecuteDelegate func, int sleep = 1) {
			m_isAvailable = true;
			m_sleep = sleep;
			m_executor = func;
			m_threads.Add(this);
		}
		
		public static void closeAll() {
			int len = 0;
			if(m_threads.Count > 0) {
				len = m_threads.Count;
				for(int i = 0; i < len; i++) {
					m_threads[i].close ();
				}
				
				m_threads.Clear();
			}
		}
		
		public static void checkAll() {
			int len = 0;
			if(m_threads.Count > 0) {
				len = m_threads.Count;
				for(int i = 0; i < len; i++) {
					// A never-started instance also counts as dead, but restart starts it only if
					// m_isRunning is set.
					if(!m_threads[i].isAlive()) {
						StatisticsVo.send(28, m_threads[i].getName());
						m_threads[i].restart ();
					}
				}
			}
		}
		
		public void setName(string value) {
			m_name = value;
		}
		
		public string getName() {
			return m_name;
		}
		
		public bool isRunning() {
			return m_isRunning;
		}
		
		public void start() {
			initThread();
			m_isRunning = true;
			if(DebugInfo.DEBUG) {
				Debug.Log("act thread start");
			}
		}
		
		public void restart() {
			if(DebugInfo.DEBUG) {
				Debug.Log("act thread restart");
			}
			uninitThread();
			
			// Only a running instance gets a new thread; a stopped one is left without one.
			if(m_isRunning) {
				start();
			}
		}
		
		public void stop() {
			m_isRunning = false;
			if(DebugInfo.DEBUG) {
				Debug.Log("act thread stop");
			}
		}
		
		public void close() {
			stop ();
			// Makes the loop in onThreadRunning exit on its next pass instead of idling.
			m_isAvailable = false;
			if(DebugInfo.DEBUG) {
				Debug.Log("act thread close");
			}
		}
		
		protected void initThread() {
			// A thread already present is left alone, so repeated start calls create only one
			// thread.
			if(m_thread == null) {
				if(m_threadStart == null) {
					m_threadStart = new ThreadStart (onThreadRunning);
				}
				
				m_thread = new Thread (m_threadStart);
				// A background thread does not keep the process alive on exit.
				m_thread.IsBackground = true;
				m_thread.Start ();
			} else {
			}
			
		}
		
		protected void uninitThread() {
			if(m_thread != null) {
				m_thread = null;
			}
		}
		
		protected void onThreadRunning() {
			while(true) {
				if(!m_isAvailable) {
					break;
				}
				
				// Stopped but available: checks every m_sleep milliseconds without calling the
				// executor.
				if(!m_isRunning) {
					Thread.Sleep(m_sleep);
					continue;
				}
				
				if(m_executor != null) {
					try {
						m_executor();
					} catch (Exception e) {
						// As under the engine's runtime, an exception ends this thread alone, logged; checkAll restarts it.
						Debug.LogException(e);
						break;
					}
				}
				
				Thread.Sleep(m_sleep);
			}
			
			// Clearing the reference makes isAlive report false, so checkAll will restart it.
			if(m_thread != null) {
				m_thread = null;
			}
			
			if(DebugInfo.DEBUG) {
				Debug.Log("act thread end");
			}
		}
		
		public bool isAlive() {
			if(m_thread != null) {
				return m_thread.IsAlive;
			}
			return false;
		}
		
	}
}
