/*
 * Switches the global water displacement shader keywords on or off with this component's enabled
 * state, in edit mode as well as play mode.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld.Water
{
	[AddComponentMenu("VacuumShaders/Curved World/Water/Displace")]
	[ExecuteInEditMode()]
	[RequireComponent (typeof (WaterBase))]
	public class Displace : MonoBehaviour 
	{
		public void Awake()
		{
			// A component that starts disabled gets no OnEnable call, so Awake sets the OFF
			// keyword pair itself.
			if(enabled)
			{
				OnEnable();
			}
			else
			{
				OnDisable();
			}
		}
		
		public void OnEnable()
		{
			Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");
			Shader.DisableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
		}
		
		public void OnDisable()
		{
			Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
			Shader.DisableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");
		}
	}
}
