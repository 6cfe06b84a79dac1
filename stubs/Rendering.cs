// A plain stand-in for the Unity engine's cameras, renderers, particles and UI text: not Unity and
// no renderer; the start program prints what they hold.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Material
    {
        public string name;

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        private Material[] slots = new Material[0];

        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }

        public Material material
        {
            get => slots[0];
            set => slots[0] = value;
        }
    }

    /// <summary>
    /// Particles are only counted; they come from Emit alone, so Stop has nothing to halt.
    /// </summary>
    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Stop()
        {
        }

        public void Emit(int count)
        {
            particleCount += count;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
