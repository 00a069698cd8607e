/*
 * Builds a pie-slice mesh for one section of the clock face, with a second submesh for the bonus
 * part of the arc, and rotates it so the slice is centered on Position. Update compares the shape
 * fields with cached copies and rebuilds the mesh and rotation only when one of them differs.
 * Awake must run first so the mesh filter and renderer are cached. The mesh puts a center vertex
 * at index 0 and fans triangles out to arc vertices at distance Radius. ClockSections drives the
 * shape fields over time.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    public class ClockSection : MonoBehaviour, PoolObjectInstance<ClockSection>
    {
        MeshFilter _meshFilter;
        Renderer _renderer;
        /// <summary>
        /// Scratch lists reused on every rebuild; UpdateSectionMesh clears them before refilling.
        /// </summary>
        List<Vector3> _verticies = new List<Vector3>();
        List<int> _triangles = new List<int>();
        List<Vector2> _uvs = new List<Vector2>();
        /// <summary>
        /// Triangle indices for submesh 1, the bonus arc; they index the same shared vertex list as
        /// _triangles.
        /// </summary>
        List<int> _bonusTriangles = new List<int>();
        MaterialPropertyBlock _materialProprty = new MaterialPropertyBlock();
        /// <summary>
        /// Cached values start at -1, so the first Update rebuilds unless a watched field is itself
        /// -1.
        /// </summary>
        float _lastPosition = -1;

        public float Position;
        public float Width = 90f;
        float _lastWidth = -1;

        /// <summary>
        /// Degrees of arc per segment: a smaller value gives more vertices and triangles.
        /// </summary>
        [Range(0.5f, 30)]
        public float Complexity = 2;
        [Range(1f, 10)]
        public float Radius = 3;
        float _lastBonusWidth = -1;

        public float BonusWidth;
        private float _lastRadius = -1;
        private float _lastComplexity = -1;
        public bool BonusAtEnd;
        private float _lastAlpha = -1;
        public float Alpha;

        /// <summary>
        /// Property ID is looked up once and reused for every opacity write.
        /// </summary>
        private int _Alpha_PropertyID = Shader.PropertyToID("_Alpha");

        Mesh _mesh;


        public void Awake()
        {
            _meshFilter = GetComponent<MeshFilter>();
            _renderer = GetComponent<Renderer>();
        }

        public void Update()
        {
            if( _lastPosition != Position ||
                _lastWidth != Width ||
                _lastBonusWidth != BonusWidth ||
                _lastRadius != Radius ||
                _lastComplexity != Complexity )
            {
                _lastWidth = Width;
                _lastBonusWidth = BonusWidth;
                _lastRadius = Radius;
                _lastComplexity = Complexity;
                _lastPosition = Position;
                UpdateSectionMesh();
                // The arc is built clockwise from local up, starting at angle 0. Rotating by
                // -(Position - Width/2) centers it on Position. For example, Position 90 and Width
                // 40 give Z = -70, so the slice spans 70 to 110 degrees clockwise from up. This
                // sets world rotation, so any parent rotation is overridden.
                transform.rotation = Quaternion.Euler(0, 0, -(Position - Width*0.5f));
            }

            if( _lastAlpha != Alpha )
            {
                UpdateOpacity();
            }
        }

        /// <summary>
        /// Alpha goes into a MaterialPropertyBlock on the _Alpha property, so only this renderer
        /// changes and the shared material is left untouched.
        /// </summary>
        private void UpdateOpacity()
        {
            _materialProprty.SetFloat( _Alpha_PropertyID, Alpha);
            _renderer.SetPropertyBlock(_materialProprty);
        }

        /// <summary>
        /// Rebuilds vertices, UVs and both triangle lists from scratch, then uploads them into one
        /// reused Mesh. Vertex 0 is the center with UV (0.5, 0.5); arc vertices follow.
        /// </summary>
        public void UpdateSectionMesh()
        {
            _verticies.Clear();
            _triangles.Clear();
            _bonusTriangles.Clear();
            _uvs.Clear();

            _verticies.Add(Vector3.zero);
            _uvs.Add(new Vector2(0.5f, 0.5f));

            CreateSectionVerticies();

            // The Mesh is created on the first rebuild and reused after that. Clear drops the old
            // data before vertex counts change.
            _mesh = _mesh ?? new Mesh();

            _mesh.Clear();

            // Submesh 0 is the plain arc and submesh 1 the bonus arc, each mapping to its own
            // material slot on the renderer.
            _mesh.subMeshCount = 2;
            _mesh.SetVertices(_verticies);
            _mesh.SetUVs(0, _uvs);
            _mesh.SetTriangles(_triangles, 0);
            _mesh.SetTriangles(_bonusTriangles, 1);

            _meshFilter.mesh = _mesh;
        }

        /// <summary>
        /// Emits arc vertices in two runs: the plain arc of Width - BonusWidth degrees, then, if
        /// BonusWidth &gt; 0, the bonus arc. Each run is split into segments of about Complexity
        /// degrees, at least one, and adds segments+1 points.
        /// </summary>
        private void CreateSectionVerticies()
        {
            float clockSection = Width - BonusWidth;
            // For example, Width 90, BonusWidth 20 and Complexity 2 give a 70-degree plain arc of
            // 35 segments and 36 points. The cast truncates, so 71 degrees gives 35 segments of
            // about 2.03 degrees.
            int vertCount = (int)(clockSection / Complexity);
            vertCount = vertCount > 0 ? vertCount : 1;
            float offsetAngle = (clockSection) / vertCount;

            for( int i = 0; i <= vertCount; i++ )
            {
                // With BonusAtEnd false the bonus occupies 0..BonusWidth, so the plain arc starts
                // at BonusWidth. Otherwise the plain arc starts at 0 and the bonus follows it.
                var rotation = Quaternion.AngleAxis((BonusAtEnd ? 0 : BonusWidth) + i * offsetAngle, Vector3.back);
                var point = rotation * Vector3.up;
                // UVs map the unit circle into the 0–1 square before scaling by Radius, so texture
                // coordinates don't depend on size.
                var xPos = (point.x + 1) * 0.5f;
                var yPos = (point.y + 1) * 0.5f;
                point = point*Radius;
                _verticies.Add(point);
                _uvs.Add(new Vector2(xPos, yPos));

                // The first point only seeds the fan. Each later point closes a triangle with the
                // center and the previous point.
                if (i > 0)
                {
                    _triangles.Add(0);
                    _triangles.Add(_verticies.Count - 2);
                    _triangles.Add(_verticies.Count - 1);
                }
            }

            // The bonus run adds its own copy of the boundary point, so the two submeshes share
            // only the center vertex.
            if( BonusWidth > 0 )
            {
                int bonusVertCount = (int)(BonusWidth / Complexity);
                bonusVertCount = bonusVertCount > 0 ? bonusVertCount : 1;
                float bonusOffsetAngle = (BonusWidth) / bonusVertCount;
                for ( int i = 0; i <= bonusVertCount; i++ )
                {
                    var rotation = Quaternion.AngleAxis((BonusAtEnd ? clockSection : 0) + i * bonusOffsetAngle, Vector3.back);
                    var point = rotation * Vector3.up;
                    var xPos = (point.x + 1) * 0.5f;
                    var yPos = (point.y + 1) * 0.5f;
                    point = point * Radius;

                    _verticies.Add(point);
                    _uvs.Add(new Vector2(xPos, yPos));

                    if( i > 0 )
                    {
                        _bonusTriangles.Add(0);
                        _bonusTriangles.Add(_verticies.Count - 2);
                        _bonusTriangles.Add(_verticies.Count - 1);
                    }
                }
            }
        }

        #region Pool

        public ObjectPool<ClockSection> Pool { get; set; }

        public void Cleanup()
        {

        }

        #endregion

    }
}
