// Stand-in for the Unity engine, which can't be had here. Drawing and sound are not rebuilt:
// these keep their values so that the host can print them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        private Material shared = new Material();
        private Renderer owner;

        // Unity と同じく, 初めて触れたレンダラーに自分のマテリアルを持たせる.
        public Material material
        {
            get
            {
                if (owner != this)
                {
                    shared = new Material { color = shared.color };
                    owner = this;
                }
                return shared;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class AudioSource : Component
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("[sound] " + name + " plays");
        }
    }

    /// <summary>
    /// A current state name that a trigger moves on through the table that the scene sets.
    /// </summary>
    public class Animator : Component
    {
        public string state;
        public Dictionary<string, string> transitions = new Dictionary<string, string>();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public void SetTrigger(string name)
        {
            if (transitions.TryGetValue(name, out string next))
            {
                state = next;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        public AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => state == name;
    }
}
