/*
 * Holds a camera path made of ordered points. Each point has a time and position, rotation, offset
 * and FOV easing methods, kept in parallel lists that share path's indexes. Path-wide smoothing
 * settings are exposed through ISceneCameraTriggerPath. addPoint appends a point once, with time 0
 * and Linear methods, and removePoint removes the same index from every list. Setters first resize
 * a parallel list to path's length, and getters return 0 or Linear for out-of-range indexes, so
 * lists of differing length do not throw.
 */
using System;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
	public class SceneCameraTriggerPathData : ISceneCameraTriggerPath
	{
		public float smoothTime;
		public UITweener.Method smoothPositionMethod;
		public UITweener.Method smoothRotationMethod;
		public UITweener.Method smoothOffsetMethod;
		public UITweener.Method smoothFOVMethod;
		public float resetTime;
		
		public List<SceneCameraPointData> path = new List<SceneCameraPointData>();
		public List<float> times = new List<float>();
		public List<UITweener.Method> positionMethods = new List<UITweener.Method>();
		public List<UITweener.Method> rotationMethods = new List<UITweener.Method>();
		public List<UITweener.Method> offsetMethods = new List<UITweener.Method>();
		public List<UITweener.Method> fovMethods = new List<UITweener.Method>();
		
		public SceneCameraTriggerPathData()
		{
		}
		
		public bool addPoint(SceneCameraPointData point)
		{
			// A point already in path, as List.Contains judges it, is rejected and the method
			// returns false.
			if(!path.Contains(point))
			{
				// The index is taken before Add, so it is the new point's slot. The setMethod
				// calls below pad each method list to path.Count first, so every list ends up the
				// same length as path.
				int index = path.Count;
				path.Add(point);
				times.Add(0);
				setPositionMethod(index, UITweener.Method.Linear);
				setRotationMethod(index, UITweener.Method.Linear);
				setOffsetMethod(index, UITweener.Method.Linear);
				setFOVMethod(index, UITweener.Method.Linear);
				return true;
			}
			return false;
		}
		
		public void removePoint(SceneCameraPointData point)
		{
			int index = path.IndexOf(point);
			if(index != -1)
			{
				path.RemoveAt(index);
				
				// Each parallel list is checked on its own because it may be shorter than path.
				if(index < times.Count)
					times.RemoveAt(index);
				if(index < positionMethods.Count)
					positionMethods.RemoveAt(index);
				if(index < rotationMethods.Count)
					rotationMethods.RemoveAt(index);
				if(index < offsetMethods.Count)
					offsetMethods.RemoveAt(index);
				if(index < fovMethods.Count)
					fovMethods.RemoveAt(index);
			}
		}
		
		public void setTime(int index, float time)
		{
			// times is padded with zeros or trimmed from the end to match path. With 3 points and
			// times [t0], it becomes [t0, 0, 0] before the write.
			if(times.Count != path.Count)
			{
				while(times.Count < path.Count)
					times.Add(0);
				while(times.Count > path.Count)
					times.RemoveAt(times.Count - 1);
			}
			
			// An out-of-range index is ignored after the resize, so the lists stay aligned even
			// when nothing is written.
			if(index < 0 || index >= times.Count)
				return;
			
			times[index] = time;
		}

		public float getTime(int index)
		{
			if(index < 0 || index >= times.Count)
				return 0;

			return times[index];
		}
		
		public void setPositionMethod(int index, UITweener.Method method)
		{
			setMethod(positionMethods, index, method);
		}
		
		public void setRotationMethod(int index, UITweener.Method method)
		{
			setMethod(rotationMethods, index, method);
		}
		
		public void setOffsetMethod(int index, UITweener.Method method)
		{
			setMethod(offsetMethods, index, method);
		}
		
		public void setFOVMethod(int index, UITweener.Method method)
		{
			setMethod(fovMethods, index, method);
		}
		
		protected void setMethod(List<UITweener.Method> methods, int index, UITweener.Method method)
		{
			// Same resize as setTime, but padding uses Linear, the default addPoint assigns.
			if(methods.Count != path.Count)
			{
				while(methods.Count < path.Count)
					methods.Add(UITweener.Method.Linear);
				while(methods.Count > path.Count)
					methods.RemoveAt(methods.Count - 1);
			}
			
			if(index < 0 || index >= methods.Count)
				return;
			
			methods[index] = method;
		}
		
		public UITweener.Method getPositionMethod(int index)
		{
			return getMethod(positionMethods, index);
		}
		
		public UITweener.Method getRotationMethod(int index)
		{
			return getMethod(rotationMethods, index);
		}
		
		public UITweener.Method getOffsetMethod(int index)
		{
			return getMethod(offsetMethods, index);
		}
		
		public UITweener.Method getFOVMethod(int index)
		{
			return getMethod(fovMethods, index);
		}
		
		protected UITweener.Method getMethod(List<UITweener.Method> methods, int index)
		{
			// Falls back to Linear, matching the padding value used by setMethod.
			if(index < 0 || index >= methods.Count)
				return UITweener.Method.Linear;
			
			return methods[index];
		}
		
		///////////////////////////////////
        //ISceneCameraTriggerPath
		
		public float getSmoothTime()
		{
			return smoothTime;
		}
		
		public UITweener.Method getSmoothPositionMethod()
		{
			return smoothPositionMethod;
		}
		
		public UITweener.Method getSmoothRotationMethod()
		{
			return smoothRotationMethod;
		}
		
		public UITweener.Method getSmoothOffsetMethod()
		{
			return smoothOffsetMethod;
		}
		
		public UITweener.Method getSmoothFOVMethod()
		{
			return smoothFOVMethod;
		}
		
		public float getResetTime()
		{
			return resetTime;
		}
		
		public int getPathCount()
		{
			return path.Count;
		}
		
		public ISceneCameraPoint getPathPoint(int index)
		{
			// Returns null instead of throwing for an invalid index.
			if(index < 0 || index >= path.Count)
				return null;
			
			return path[index];
		}
		
		public void dispose()
		{
			path.Clear();
			times.Clear();
		}
	}
}
