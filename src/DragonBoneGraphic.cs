/*
 * Draws a mesh taken from a MeshFilter inside a UGUI canvas and follows a source transform each
 * frame. Enable copies the mesh and assigns the shared UGUI material and its texture. Update
 * mirrors copyTrans and pushes the mesh, and the object destroys itself once that source is gone
 * or inactive.
 */
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.UI;
using System;

[DisallowMultipleComponent]
[ExecuteInEditMode]
[RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
public class DragonBoneGraphic : UnityEngine.UI.MaskableGraphic
{
	public Mesh sharedMesh;
	[NonSerialized]
	private Texture _texture;
	public Mesh SharedMesh
	{
		get{return sharedMesh;}
	}
	override public Texture mainTexture{
		// Falls back to the material's texture when Enable set none.
		get{return (_texture == null) ? material.mainTexture : _texture;}
	}
	public Texture texture
	{
		get
		{
			return _texture;
		}
		set
		{
			if (_texture == value)
			{
				return;
			}
			_texture = value;
			SetMaterialDirty();
		}
	}
	UnityEngine.UI.MaskableGraphic maskableGraphic;
	public void Disable()
	{
		DestroyImmediate(gameObject);
	}
	public Transform parent;
	public Transform copyTrans;
	public void Enable(Transform parent,Transform copyTrans,MeshFilter meshFilter,MeshRenderer meshRenderer)
	{
		this.parent=parent;
		this.copyTrans=copyTrans;
		if (meshRenderer.sharedMaterial != null)
		{
			sharedMesh = meshFilter.sharedMesh;
		}
		this.material = Lib.DragonboneUGUIMat;
		if (meshRenderer.sharedMaterial != null)
		{
			this.material.mainTexture = meshRenderer.sharedMaterial.mainTexture;
			this.texture = this.material.mainTexture;
		}
	}
	/// <summary>
	/// Clearing leaves the vertex helper empty, so the canvas renderer shows only the mesh set in
	/// Rebuild and Update.
	/// </summary>
	protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vertexHelper)
	{
		vertexHelper.Clear();
	}
	public override void Rebuild(UnityEngine.UI.CanvasUpdate update)
	{
		base.Rebuild(update);
		if (canvasRenderer.cull)
		{
			return;
		}
		if (update == CanvasUpdate.PreRender)
		{
			canvasRenderer.SetMesh(SharedMesh);
		}
	}
	public void Update()
	{
		bool isNull=copyTrans==null;
		if(isNull)
		{
			DestroyImmediate(gameObject);
			return;
		}
		bool isActive=copyTrans.gameObject.activeInHierarchy;
		if(!isActive)
		{
			DestroyImmediate(gameObject);
			return;
		}
		// Parenting the object briefly under the source's parent lets local position, rotation and
		// scale copy in the same space. The saved sibling index then restores the draw order,
		// because SetParent moves the object to the last position.
		int siblingIndex= transform.GetSiblingIndex();

		transform.SetParent(copyTrans.parent);
		transform.localPosition=copyTrans.localPosition;
		transform.localRotation=copyTrans.localRotation;
		transform.localScale=copyTrans.localScale;

		transform.SetParent(parent);
		transform.SetSiblingIndex(siblingIndex);
		canvasRenderer.SetMesh(SharedMesh);
	}
}
