/*
 * Base for camera image effects. Start disables the component when image effects or its shader are
 * unsupported. The material is built on first access, and OnDisable destroys it so the next access
 * rebuilds it.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material m_Material;
	
	protected virtual void Start() {
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		if (!shader || !shader.isSupported)
			enabled = false;
	}
	
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material (shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected virtual void OnDisable() {
		if( m_Material ) {
			DestroyImmediate( m_Material );
		}
	}
}
