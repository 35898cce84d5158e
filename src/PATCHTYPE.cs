/*
 * Two patch kinds, BUILDINGS valued zero and CAVE valued one.
 */
using System;

[Serializable]
public enum PATCHTYPE
{
	BUILDINGS,
	CAVE
}
