/*
 * Each frame, in edit mode too, copies a chosen light's forward direction into the water
 * material's _WorldLightDir.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld.Water
{
	[AddComponentMenu("VacuumShaders/Curved World/Water/SpecularLighting")]
	[RequireComponent (typeof (WaterBase))]
	[ExecuteInEditMode()]
	public class SpecularLighting : MonoBehaviour 
	{
		public Transform specularLight;
		
		private WaterBase m_WaterBase;
		
		public void Start()
		{
			m_WaterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
		}
	
		public void Update()
		{
			if(!m_WaterBase)
				m_WaterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
			
			// Needs both a light and a shared material; otherwise the stored direction is left as
			// it was.
			if(specularLight && m_WaterBase.sharedMaterial)
				m_WaterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
		}
	}
}
