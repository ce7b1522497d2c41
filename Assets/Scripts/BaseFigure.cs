/*
 * Builds a flat textured quad for the HUD: the constructor loads a texture by asset name, gives a
 * new object an unlit transparent material and, once the texture applies, a mesh sized in texture
 * pixels, centred on its origin and set on the HUD layer. On failure no mesh is built and _view,
 * width and height are cleared, so GetGameObject returns null and GetHeight zero.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseFigure
{
    private GameObject _view;

    private float _width;

    private float _height;

    public BaseFigure(string assetName) {
		Texture2D texture = AssetBundleDataV2.LoadAsset(assetName) as Texture2D;
		_view = new GameObject("Figure");
		_view.AddComponent(typeof(MeshFilter));
		_view.AddComponent(typeof(MeshRenderer));
		Shader shader = Shader.Find("Unlit/Transparent");
		_view.renderer.material.shader = shader;
        if (!GCTools.GetInstance().TryApplyTexture(_view.renderer.material, assetName)) {
            _view = null;
            _width = 0;
            _height = 0;
        } else {
		Vector3[] vertices = new Vector3[4];
		Vector3[] normals = new Vector3[4];
		Vector2[] uvs = new Vector2[4];
		int[] triangles = new int[6];
		MeshFilter meshFilter = (MeshFilter)_view.GetComponent(typeof(MeshFilter));
		_width = texture.width;
		_height = texture.height;
		// Integer division centres the quad: a 5x3 texture gives x from -2 to 3 and y from -1 to
		// 2, so odd sizes sit half a pixel off centre.
		vertices[0] = new Vector3(-texture.width / 2, -texture.height / 2, 0);
		vertices[1] = new Vector3(texture.width - texture.width / 2, -texture.height / 2, 0);
		vertices[2] = new Vector3(-texture.width / 2, texture.height - texture.height / 2, 0);
		vertices[3] = new Vector3(texture.width - texture.width / 2, texture.height - texture.height / 2, 0);
		{
		int index = 0;
		for (; index < normals.Length; index++) {
			normals[index] = Vector3.forward;
		}
		}
		uvs[0] = new Vector2(0, 0);
		uvs[1] = new Vector2(1, 0);
		uvs[2] = new Vector2(0, 1);
		uvs[3] = new Vector2(1, 1);
		// Triangles 0-2-3 and 0-3-1 split the quad along its diagonal.
		triangles[0] = 0;
		triangles[1] = 2;
		triangles[2] = 3;
		triangles[3] = 0;
		triangles[4] = 3;
		triangles[5] = 1;
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		mesh.normals = normals;
		meshFilter.mesh = mesh;
		_view.layer = LayerMask.NameToLayer("HUDLayer");
        }
	}

	public virtual void DestroyView() { GameObject.Destroy(_view); }

    public virtual Transform GetTransform() { return _view.transform; }

    public virtual GameObject GetGameObject() { return _view; }

    public virtual float GetHeight() { return _height; }
}
