/*
 * Copies the camera image through a lazily created material each frame, pushing _BlurOffsets to it
 * first. Start turns the component off where image effects or the shader are unsupported, and
 * OnDisable destroys the material.
 */
using UnityEngine;

public class ShadowBlur : MonoBehaviour

{
	private Material curMaterial; 
	
	public Shader shader;
	
	public Vector4 _BlurOffsets = new Vector4(4.0f, 4.0f, 0.0f, 0.0f);
	public Vector4 _MainTex_TexelSize = new Vector4(512.0f, 512.0f, 0.0f, 0.0f);
	
	void OnDisable()
	{
		if (curMaterial != null) {
		
			DestroyImmediate(curMaterial);
			
		}
	}
	
	void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
	{
		// Reading myMaterial here creates the material on first use. A material without a shader
		// falls back to a plain copy.
		if (myMaterial.shader != null) {
		
			myMaterial.SetVector("_BlurOffsets", _BlurOffsets);
			Graphics.Blit(sourceTexture, destTexture, myMaterial);
		} else {
		
			Graphics.Blit(sourceTexture, destTexture);
		}
	}

	void Start()
	{
		if (!SystemInfo.supportsImageEffects) 
		{
			enabled = false;
			return;
		}

		if (myMaterial.shader != null && !myMaterial.shader.isSupported)
		{

				enabled = false;
		}
	}

	
	public Material myMaterial
	{
		get
		{
			// The material is rebuilt only after OnDisable has destroyed it or before its first
			// use.
			if (curMaterial == null)
			{
				if (shader == null)
					shader = Shader.Find("Hidden/Huse");
				curMaterial = new Material(shader);
				
				curMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
				curMaterial.hideFlags = HideFlags.HideAndDontSave;

			}
			return curMaterial;
		}
	}
	

}
