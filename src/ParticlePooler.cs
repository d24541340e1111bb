using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of one particle effect (prefab "Effect/" + name). Play reuses an instance that has
/// finished (gone inactive) or makes a new one.
/// </summary>
public class ParticlePooler
{
    private const string EffectPath = "Effect/";

    public string ParticleName;

    private readonly GameObject prefab;
    private readonly List<GameObject> pool = new List<GameObject>();

    public ParticlePooler(string particleName)
    {
        ParticleName = particleName;
        prefab = Resources.Load<GameObject>(EffectPath + particleName);
    }

    public void Play(Vector3 position)
    {
        GameObject particle = pool.Find(x => x != null && !x.activeSelf);
        if (particle == null)
        {
            particle = Object.Instantiate(prefab);
            pool.Add(particle);
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
}
