using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The themes that GamePlayManager.SetNewMaterial picks from by ID.
/// </summary>
public class MaterialSelector : MonoBehaviour {

	public List<MaterialData> materialData;
}
