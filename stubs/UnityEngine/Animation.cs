// Stands in for UnityEngine's Animator as src/ uses it. There is no controller asset: the host plays
// the states that its transitions would; each state is one second long.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state_name;
        public float normalizedTime;

        public bool IsName(string name) { return name == state_name; }
    }

    public class Animator : Behaviour
    {
        List<string> true_bools = new List<string>();
        string state_name = "";
        float state_time;

        public bool GetBool(string name) { return true_bools.Contains(name); }

        public void SetBool(string name, bool value)
        {
            true_bools.Remove(name);
            if (value) true_bools.Add(name);
        }

        public void Play(string stateName) { state_name = stateName; state_time = 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state_name = state_name, normalizedTime = state_time };
        }

        protected internal override void engine_frame()
        {
            if (enabled) state_time += Time.deltaTime;
        }

        // As Unity's Animator does when its object is deactivated: back to the default state and parameters.
        protected internal override void engine_deactivated() { true_bools.Clear(); state_name = ""; state_time = 0f; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
