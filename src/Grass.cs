/*
 * A grass block whose Type is set for each object. Touching destroys the destructible kinds with a
 * sound and a particle, and other kinds refuse the touch.
 */
using UnityEngine;

public class Grass : HippoObject {
    [SerializeField]
	public HippoObjectType type;
	
	private void Awake() {

		//Определение текстур уже при отображении
		if (TextureMaterial_01 == null) {
			TextureMaterial_01 = transform.GetChild(0).renderer.sharedMaterial;
            TextureMaterial_01.mainTexture = MyTextureResources.Resources[TextureType.Elements_01][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
		}
	}
    #region implemented abstract members of HippoObject

    public override HippoObjectType Type {
		get { return type; }
	}

	public override void OnTouched() {
		// The kinds between GrassAllStartDest and GrassAllEndDest are the destructible ones.
		if (HippoObjectType.GrassAllStartDest < type && type < HippoObjectType.GrassAllEndDest) {
			gameObject.SetActiveRecursively(false);
			Main.Player.PlaySound(SourceType.Elements, ClipType.GrassDestroyed);
            if (type == HippoObjectType.TriangleGrass) {
				// The triangle's particle starts 0.35 along its own rotated Y axis rather than at
				// its pivot.
				Main.Particles.ShowParticle(ParticleType.Grass, transform.position + transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 0.35f, 0)));
			} else {
				Main.Particles.ShowParticle(ParticleType.Grass, transform.position);
			}
		} else {
			Main.Player.PlaySound(SourceType.Elements, ClipType.No);
		}
	}

	public override Vector3 GetVelocity {
		get { return Vector3.zero; }
	}

	#endregion
}
