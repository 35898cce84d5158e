/*
 * Inherits Displace's keyword switching unchanged and adds only its own component menu entry.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld.Water
{
	[AddComponentMenu("VacuumShaders/Curved World/Water/GerstnerDisplace")]
	[ExecuteInEditMode()]
	[RequireComponent (typeof (WaterBase))]
	public class GerstnerDisplace : Displace 
	{
	}
}
