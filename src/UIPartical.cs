/*
 * An Image that draws the particles of a ParticleSystem as sprite quads inside the UI mesh. Update
 * marks the graphic dirty every frame, so OnPopulateMesh rebuilds the mesh from the current
 * particles and adds one quad per particle, using the image's sprite and each particle's colour.
 * The Animator (searched for on this object and its parents) and the ParticleSystem (this object
 * only) are looked up when needed and cached. Begin fires the Animator's "Play" trigger and starts
 * the particles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPartical : Image
{
    private Animator _Animator;
    private ParticleSystem _ParticleSystem;

    public new Animator Animator
    {
        get
        {
            // The search is repeated on every access while nothing has been found, and the setter
            // can replace the cached reference.
            if (_Animator == null)
            {
                _Animator = GetComponentInParent<Animator>();
            }

            return _Animator;
        }
        set
        {
            _Animator = value;
        }
    }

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

    void Update()
    {
        // Particles move every frame, so the mesh has to be rebuilt every frame for them to
        // follow.
        this.SetAllDirty();
    }

    public void Begin()
    {
        // Both components are required: without an Animator the particle system is not started
        // either.
        if (Animator == null || ParticleSystem == null)
        {
            return;
        }

        // The trigger is skipped on an uninitialized Animator, but the particles still play.
        if (Animator.isInitialized == true)
        {
            Animator.SetTrigger("Play");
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

        // Cleared before the sprite check, so a missing sprite draws nothing at all.
        toFill.Clear();

        if (sprite == null)
        {
            return;
        }

        // The array is sized to the current particle count and allocated again on each rebuild;
        // GetParticles fills it.
        ParticleSystem.Particle[] ParticleArray = new ParticleSystem.Particle[ParticleSystem.particleCount];
        ParticleSystem.GetParticles(ParticleArray);
        for (int i = 0; i < ParticleArray.Length; i++)
        {
            DrawParticle(toFill, ParticleArray[i]);
        }
    }

    protected void DrawParticle(VertexHelper toFill, ParticleSystem.Particle particle)
    {
        UIVertex[] vertexList = new UIVertex[4];
        Vector3 up = new Vector3(0, 1, 0);
        Vector3 right = new Vector3(1, 0, 0);

        //如果有旋转，确定旋转的方向
        if (Math.Abs(particle.rotation) > 0.0005f)
        {
            particle.rotation *= Mathf.Deg2Rad;
            // up and right are the unit axes rotated by the particle's angle in the XY plane.
            up = new Vector3(-Mathf.Sin(particle.rotation), Mathf.Cos(particle.rotation), 0);
            right = new Vector3(Mathf.Cos(particle.rotation), Mathf.Sin(particle.rotation), 0);
        }

        //构成粒子四边形的四顶点
        vertexList[0].position = particle.position + up * sprite.rect.height / 50 - right * sprite.rect.width / 50;
        vertexList[1].position = particle.position + up * sprite.rect.height / 50 + right * sprite.rect.width / 50;
        vertexList[2].position = particle.position - up * sprite.rect.height / 50 + right * sprite.rect.width / 50;
        vertexList[3].position = particle.position - up * sprite.rect.height / 50 - right * sprite.rect.width / 50;

        //设置当前颜色
        vertexList[0].color = particle.GetCurrentColor(ParticleSystem);
        vertexList[1].color = particle.GetCurrentColor(ParticleSystem);
        vertexList[2].color = particle.GetCurrentColor(ParticleSystem);
        vertexList[3].color = particle.GetCurrentColor(ParticleSystem);

        //四个顶点的UV坐标
        vertexList[0].uv0 = new Vector2(0, 1);
        vertexList[1].uv0 = new Vector2(1, 1);
        vertexList[2].uv0 = new Vector2(1, 0);
        vertexList[3].uv0 = new Vector2(0, 0);

        //一次把四个顶点信息加进去
        toFill.AddUIVertexQuad(vertexList);
    }
}
