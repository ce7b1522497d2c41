/*
 * Applies textures, loaded by path, to materials and asks Unity to unload unused assets once too
 * many have been applied. One lazily created instance holds the path list and the pending unload,
 * so every caller shares one count.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class GCTools {
	
	private System.Collections.Generic.List<string> _texInMemory = new System.Collections.Generic.List<string>();
	private int _texLimit = 5;
	private AsyncOperation _unLoadOperation;
		
	[System.NonSerialized]
	private static GCTools instance;
	private GCTools(){
		
	}
	
	public static GCTools GetInstance(){
		if (RuntimeServices.EqualityOperator(instance, null)) {
			instance = new GCTools();
		}
		return instance;
	}
	
	public virtual bool TryApplyTexture(Material mat, string texturePath){
		Texture2D texture = AssetBundleDataV2.LoadAsset(texturePath) as Texture2D;
		if (texture == null) {
			return false;
		}
		mat.mainTexture=texture;
		_texInMemory.Add( texturePath);
		UnloadIfOverLimit();
		return true;
	}
	
	public virtual void UnloadIfOverLimit(){
		// Duplicates count, since paths are appended as they come. With the limit of 5, the sixth
		// successful apply starts an unload unless the previous one is still running. The list is
		// cleared only when an unload starts.
		if ( _texInMemory.Count> _texLimit) {
			if (!RuntimeServices.EqualityOperator(_unLoadOperation , null)) {
				if (!_unLoadOperation.isDone) {
					return;
				}
			}
			_unLoadOperation = Resources.UnloadUnusedAssets();
			_texInMemory.Clear();
		}
	}
}
