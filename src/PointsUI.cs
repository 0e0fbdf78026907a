/*
 * Renders a ParticleSystem's live particles as UI quads inside an Image, with one sprite-sized
 * quad centred on each particle. Update dirties the graphic every frame, so OnPopulateMesh
 * rebuilds from a fresh particle snapshot and calls DrawParticle for each particle. Particle size
 * is ignored, and the particle's y and z become the screen x and y.
 */
using UnityEngine;
using UnityEngine.UI;
public class PointsUI : Image
{
    private ParticleSystem _ParticleSystem;
    /// <summary>
    /// Fetched from the same GameObject on first read unless it has been assigned.
    /// </summary>
    public ParticleSystem ParticleSystem
    {
        get
        {
            if (_ParticleSystem == null)
            {
                _ParticleSystem = GetComponent<ParticleSystem>();
            }
            return _ParticleSystem;
        }

        set
        {
            _ParticleSystem = value;
        }
    }
    private void Update()
    {

        SetAllDirty();
    }
    public void Begin()
    {
        if (ParticleSystem == null)
        {
            return;
        }
        ParticleSystem.Play();
    }
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        if (ParticleSystem == null)
        {
            Debug.Log("There is no ParticalSystem");
            return;
        }
        toFill.Clear();
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ParticleSystem.particleCount];
        ParticleSystem.GetParticles(particles);
        for (int i = 0; i < particles.Length; i++)
        {
            DrawParticle(toFill, particles[i]);
        }
    }
    protected void DrawParticle(VertexHelper toFill, ParticleSystem.Particle particle)
    {
        UIVertex[] vertexes = new UIVertex[4];
        Vector3 tr = new Vector3(0, 1, 0);//up
        Vector3 yr = new Vector3(1, 0, 0);//right
        // Near-zero angles keep the unrotated axes. Otherwise the rotation is converted from
        // degrees to radians, and both axes are turned by it.
        if (System.Math.Abs(particle.rotation) > 0.0005f)
        {
            particle.rotation *= 0.017453292f;
            tr = new Vector3(-Mathf.Sin(particle.rotation), Mathf.Cos(particle.rotation), 0);
            yr = new Vector3(Mathf.Cos(particle.rotation), Mathf.Sin(particle.rotation), 0);
        }

        Vector3 pp = particle.position;
        // pp.x reads the original y before pp.y is overwritten. So a particle at (3, 0.5, 2) maps
        // to (70, 20, 2), and the original x is discarded.
        pp.x = pp.y* 140;
        pp.y = pp.z * 10;
        float unitspp = 15;

        // Each corner is pp plus or minus the sprite's size over 15 along each axis, so a 30 by 30
        // sprite gives a 4 by 4 quad.
        vertexes[0].position = pp + tr * sprite.rect.height / unitspp - yr * sprite.rect.width / unitspp;
        vertexes[1].position = pp + tr * sprite.rect.height / unitspp + yr * sprite.rect.width / unitspp;
        vertexes[2].position = pp - tr * sprite.rect.height / unitspp + yr * sprite.rect.width / unitspp;
        vertexes[3].position = pp - tr * sprite.rect.height / unitspp - yr * sprite.rect.width / unitspp;
        vertexes[0].color = particle.GetCurrentColor(ParticleSystem);
        vertexes[1].color = particle.GetCurrentColor(ParticleSystem);
        vertexes[2].color = particle.GetCurrentColor(ParticleSystem);
        vertexes[3].color = particle.GetCurrentColor(ParticleSystem);
        vertexes[0].uv0 = new Vector2(0, 1);
        vertexes[1].uv0 = new Vector2(1, 1);
        vertexes[2].uv0 = new Vector2(1, 0);
        vertexes[3].uv0 = new Vector2(0, 0);
        toFill.AddUIVertexQuad(vertexes);
    }
}
