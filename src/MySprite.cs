/*
 * Builds a flat quad mesh in the local XZ plane, textured with one named sprite from an NGUI atlas
 * and scaled to that sprite's pixel aspect ratio. In the editor it rebuilds every frame so edits
 * to atlas or name show at once. In play mode it builds once in Start and then removes the
 * component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySprite : MonoBehaviour {
	public UIAtlas atlas;
	public string spriteName;

	public MySprite()
	{
	}

	// Use this for initialization
	void Start () 
	{
		// Outside play mode the component must stay alive so Update keeps rebuilding; during play
		// a single build is enough.
		if(!Application.isPlaying)
		{
			ChangeSprite();
			return;
		}

		ChangeSprite();
		
		Destroy(this);
	}

	private void ChangeSprite()
	{
		UIAtlas.Sprite sprite = null;
		// With no atlas, or a name the atlas lacks, the existing mesh and scale are left
		// untouched.
		if(atlas != null)
			sprite = atlas.GetSprite(spriteName);
		
		if(sprite != null)
		{
			Mesh mMesh = new Mesh();
			GetComponent<MeshFilter>().mesh = mMesh;
			Vector2[] uvs = new Vector2[4];
			Vector3[] vertices = new Vector3[4];
			// Two triangles, (0,1,2) and (1,3,2), cover the square from -1 to 1 in x and z, with
			// all normals pointing up +y.
			int[] triangles = new int[6]{0, 1, 2, 1, 3, 2};
			Vector3[] normals = new Vector3[4];
			vertices[0] = new Vector3(-1f, 0, 1f);
			vertices[1] = new Vector3( 1f, 0, 1f);
			vertices[2] = new Vector3(-1f, 0, -1f);
			vertices[3] = new Vector3( 1f, 0, -1f);
			normals[0] = new Vector3(0f, 1f, 0f);
			normals[1] = new Vector3(0f, 1f, 0f);
			normals[2] = new Vector3(0f, 1f, 0f);
			normals[3] = new Vector3(0f, 1f, 0f);
			Rect uvRect = sprite.inner;
			Rect pixelRect = NGUIMath.ConvertToPixels(uvRect, renderer.sharedMaterial.mainTexture.width, renderer.sharedMaterial.mainTexture.height, true);
			// The sprite's inner UV rectangle is mapped so that the -z edge gets its bottom and
			// the +z edge its top.
			uvs[2] = new Vector2(uvRect.x, uvRect.y);
	        uvs[3] = new Vector2(uvRect.width + uvRect.x, uvRect.y);
	        uvs[0] = new Vector2(uvRect.x, uvRect.height + uvRect.y);
	        uvs[1] = new Vector2(uvRect.width + uvRect.x, uvRect.height + uvRect.y);
			
			mMesh.vertices = vertices;
			mMesh.uv = uvs;
			mMesh.normals = normals;
			mMesh.triangles = triangles;
			// Width follows the pixel aspect ratio: a 64×32 sprite gives x scale 2 × 0.9 = 1.8 and
			// z scale 0.9.
			transform.localScale = new Vector3(pixelRect.width/pixelRect.height * 0.9f, 1, 0.9f);
		}
	}

	void Update()
	{
		ChangeSprite();
	}
}
