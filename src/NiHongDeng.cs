/*
 * Cycles the tint red, green, blue as n grows by Speed per frame, each color spanning one unit.
 * Speed 0.1 holds each color for about ten frames.
 */
using UnityEngine;

[System.Serializable]
public class NiHongDeng : MonoBehaviour
{
		public float Speed;
		float n=0;
		public virtual void Start ()
		{

		}

		public virtual void Update ()
		{
				n = n + Speed;
				if (n > 0 && n <= 1)
						renderer.material.SetColor ("_TintColor", Color.red);
				if (n > 1 && n <= 2)
						renderer.material.SetColor ("_TintColor", Color.green);
				if (n > 2 && n <= 3)
						renderer.material.SetColor ("_TintColor", Color.blue);
				if (n > 3)
						n = 0;
		}
}
