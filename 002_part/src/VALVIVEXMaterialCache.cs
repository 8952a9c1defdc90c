/*
 * Holds materials by name for lookup; its shared instance comes from
 * VALVIVEXSpriteFrameCacheLoader, not from this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class VALVIVEXMaterialCache {	
	Dictionary<string,Material> materials= new Dictionary<string,Material>();
	public VALVIVEXMaterialCache(){
	}

	static public VALVIVEXMaterialCache sharedMaterialCache(){
		return VALVIVEXSpriteFrameCacheLoader.sharedMaterialCache();
	}

	public void removeAllMaterials(){
		materials		= new Dictionary<string,Material>();
	}
	
	/// <summary>
	/// An unknown name throws instead of returning null.
	/// </summary>
	public Material getMaterial(string name){
		if(materials.ContainsKey(name)){
			return materials[name];
		}else{
			throw new System.Exception("Error: Material \"" + name + "\" is not found");
		}
	}

	/// <summary>
	/// A name added again (a sheet listed twice) replaces its material.
	/// </summary>
	public void addMaterial(string name,Material material){
		// Because null is refused here and nothing else fills the dictionary, getMaterial never
		// hands back null.
		if(material == null){	
			throw new System.Exception("Error : addMaterial null");
		}
		
		materials[name] = material;
	}
}
