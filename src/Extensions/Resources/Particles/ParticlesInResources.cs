using Extensions.ParticleSystem;
using UnityEngine;

namespace Extensions.Resources.Particles
{
    /// <summary>
    /// A particle prefab at a path in a Resources folder, loaded on first use; Show puts a copy of it
    /// at the position plus the offset.
    /// </summary>
    public class UnityParticleInResources : IParticle
    {
        private readonly string address;
        protected readonly Vector3 offset;
        private GameObject prefab;
        private bool enable = true;

        public UnityParticleInResources(string address, Vector3 offset)
        {
            this.address = address;
            this.offset = offset;
        }

        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        protected GameObject Prefab
        {
            get
            {
                if (prefab == null)
                    prefab = (GameObject)UnityEngine.Resources.Load(address, typeof(GameObject));
                return prefab;
            }
        }

        public virtual object Show(Vector3 position, Quaternion rotation)
        {
            return Object.Instantiate(Prefab, position + offset, rotation);
        }
    }

    /// <summary>
    /// A textured thing broken into pieces: a grid of copies of the piece prefab, each showing its own
    /// tile of the texture (pieceSize of it, in texture units) and scaled to it, set spacing apart
    /// around the position plus the offset.
    /// </summary>
    public class TexturedParticleInResources : UnityParticleInResources
    {
        private readonly float spacing;
        private readonly Vector2 pieceSize;
        private readonly Vector2 pieces;

        public TexturedParticleInResources(string address, Vector3 offset, float spacing, Vector2 pieceSize, Vector2 pieces)
            : base(address, offset)
        {
            this.spacing = spacing;
            this.pieceSize = pieceSize;
            this.pieces = pieces;
        }

        public override object Show(Vector3 position, Quaternion rotation)
        {
            int columns = (int)pieces.x;
            int rows = (int)pieces.y;
            GameObject[] shown = new GameObject[columns * rows];
            for (int column = 0; column < columns; column++)
                for (int row = 0; row < rows; row++)
                {
                    Vector3 place = new Vector3((column - (columns - 1) / 2f) * (pieceSize.x + spacing), (row - (rows - 1) / 2f) * (pieceSize.y + spacing), 0f);
                    GameObject piece = (GameObject)Object.Instantiate(Prefab, position + offset + rotation * place, rotation);
                    piece.transform.localScale = Vector3.Scale(piece.transform.localScale, new Vector3(pieceSize.x, pieceSize.y, 1f));
                    if (piece.renderer != null)
                    {
                        piece.renderer.material.mainTextureScale = pieceSize;
                        piece.renderer.material.mainTextureOffset = new Vector2(column * pieceSize.x, row * pieceSize.y);
                    }
                    shown[column * rows + row] = piece;
                }
            return shown;
        }
    }
}
