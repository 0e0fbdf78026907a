/*
 * Renders a ParticleSystem's live particles as UI quads inside an Image, one stretched quad per
 * particle. Update marks the graphic dirty every frame, so OnPopulateMesh reruns, takes a snapshot
 * of the current particles and passes each one to DrawParticle, which appends a quad to the mesh.
 */
using UnityEngine;
using UnityEngine.UI;
public class LightwallUI : Image
{
    private ParticleSystem _ParticleSystem;
    /// <summary>
    /// Looks up the ParticleSystem on the same GameObject the first time it is read. Assigning null
    /// makes the next read look it up again.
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
        Vector3 tr = new Vector3(0, 1, 0);
        Vector3 yr = new Vector3(1, 0, 0);
        // Near-zero rotations keep the default axes. Otherwise the angle is converted from degrees
        // to radians, and tr and yr become the up and right axes turned by that angle.
        if (System.Math.Abs(particle.rotation) > 0.0005f)
        {
            particle.rotation *= 0.017453292f;
            tr = new Vector3(-Mathf.Sin(particle.rotation), Mathf.Cos(particle.rotation), 0);
            yr = new Vector3(Mathf.Cos(particle.rotation), Mathf.Sin(particle.rotation), 0);
        }

        Vector3 pp = particle.position;
        pp.x *= 140;
        float unitspp = 25;
        float curspp = particle.GetCurrentSize(ParticleSystem) * 15;

        // Corners run top-left, top-right, bottom-right, bottom-left to match the uv0 values.
        // Example: a 50 by 50 sprite at size 0 gives a half-height of 0.5 * 50 / 25 = 1 and a
        // length of 5 * 50 / 25 = 10 along yr.
        vertexes[0].position = pp + 0.5f * (1 + curspp) * tr * sprite.rect.height / unitspp; 
        vertexes[1].position = pp + 0.5f * (1 + curspp) * tr * sprite.rect.height / unitspp + 5 * (1 + curspp) * yr * sprite.rect.width / unitspp;
        vertexes[2].position = pp - 0.5f * (1 + curspp) * tr * sprite.rect.height / unitspp + 5 * (1 + curspp) * yr * sprite.rect.width / unitspp; 
        vertexes[3].position = pp - 0.5f * (1 + curspp) * tr * sprite.rect.height / unitspp; 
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
