using UnityEngine;

namespace VacuumShaders.CurvedWorld.Water
{
	/// <summary>
	/// The water surface: Displace and SpecularLighting work on its shared material.
	/// </summary>
	[AddComponentMenu("VacuumShaders/Curved World/Water/WaterBase")]
	public class WaterBase : MonoBehaviour 
	{
		public Material sharedMaterial;
	}
}
