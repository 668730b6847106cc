// Stand-in for the Unity engine (UnityEngine): Animator, ParticleSystem and Renderer; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public class Animator : Behaviour {
        [System.NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state = "";

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        /// <summary>
        /// Switches the state at once and ignores the duration, unlike Unity, which blends into the
        /// new state over that duration.
        /// </summary>
        public void CrossFade(string stateName, float duration) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo {
        readonly string state;

        public AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    public class ParticleSystem : Component {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { Stop(); }
    }

    public class Renderer : Component {
        public bool enabled = true;
    }
}
