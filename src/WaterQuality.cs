/*
 * Water quality levels ordered Low, Medium, High as integers 0 to 2.
 */
using UnityEngine;

public enum WaterQuality {
	High = 2,
	Medium = 1,
	Low = 0
}
