// Stands in for UnityEngine's ParticleSystem as src/ uses it: playing and stopping, the emission
// and trigger modules, and the particles that the host reports entering the trigger colliders.
// No particles are simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemTriggerEventType { Enter }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
        }

        // The modules are views of their system: setting through a copy writes into the system.
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emission_enabled; } set { system.emission_enabled = value; } }
        }

        public struct TriggerModule
        {
            internal ParticleSystem system;

            public void SetCollider(int index, Component collider)
            {
                while (system.trigger_colliders.Count <= index) system.trigger_colliders.Add(null);
                system.trigger_colliders[index] = collider;
            }

            public Component GetCollider(int index) { return system.trigger_colliders[index]; }
        }

        // Unity's defaults: play on awake, emission on.
        bool playing = true;
        bool emission_enabled = true;
        List<Component> trigger_colliders = new List<Component>();
        List<Particle> entered = new List<Particle>();

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public TriggerModule trigger { get { return new TriggerModule { system = this }; } }
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop()
        {
            if (!playing) return;
            playing = false;
            SendMessage("OnParticleSystemStopped");
        }

        // The host reports particles entering the trigger colliders; Unity then calls
        // OnParticleTrigger on the system's scripts.
        internal void host_enter_trigger(IEnumerable<Particle> particles)
        {
            entered.AddRange(particles);
            SendMessage("OnParticleTrigger");
        }

        internal int take_trigger_particles(List<Particle> particles)
        {
            particles.Clear();
            particles.AddRange(entered);
            entered.Clear();
            return particles.Count;
        }
    }

    public static class ParticlePhysicsExtensions
    {
        // The particles that entered since the last call.
        public static int GetTriggerParticles(this ParticleSystem ps, ParticleSystemTriggerEventType type, List<ParticleSystem.Particle> particles)
        {
            return ps.take_trigger_particles(particles);
        }
    }
}
