/*
 * Enumerations of fixed integer options, numbered from zero, for billboard rotation axis, facing
 * normal and locked direction.
 */
using UnityEngine;

public enum BillboardRotateAxis
{
	ALL = 0,
	Y = 1,
}

public enum BillboardNormalDirection
{
	X = 0,
	Y = 1,
	Z = 2,
}

public enum BillboardLockDirection
{
	None = 0,
	X = 1,
	Y = 2,
	Z = 3,
}
