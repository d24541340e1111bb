/*
 * Keeps one ParticlePooler per particle name in a static list shared by all callers. PlayParticle
 * finds the pooler by name, creates and stores one on first use, and plays it at the given
 * position.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public static class ParticleManager
  {
    static List<ParticlePooler> particlePoolerList = new List<ParticlePooler>();

    public static void  PlayParticle(string particleName , Vector3 position)
    {
        ParticlePooler playParticle =
          particlePoolerList.Where<ParticlePooler>(tempPooler => tempPooler.ParticleName == particleName).FirstOrDefault();
        
        if (playParticle == null)
        {
          playParticle = new ParticlePooler(particleName);
          particlePoolerList.Add(playParticle);
        }

        playParticle.Play(position);
    }
  }
