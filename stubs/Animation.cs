// Stand-in for Unity's Animator, audio, particles and LineRenderer (not Unity's code): they keep the
// values the game sets; the host plays the animator controller's part with Animator.Play.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftHand,
        RightHand
    }

    public struct AnimatorStateInfo
    {
        readonly string m_name;

        internal AnimatorStateInfo(string name)
        {
            m_name = name;
        }

        public bool IsName(string name)
        {
            return m_name == name;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        Dictionary<string, int> m_ints = new Dictionary<string, int>();
        Dictionary<string, float> m_floats = new Dictionary<string, float>();
        Dictionary<int, string> m_states = new Dictionary<int, string>();
        Dictionary<AvatarIKGoal, Vector3> m_ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        Dictionary<AvatarIKGoal, float> m_ikWeights = new Dictionary<AvatarIKGoal, float>();
        Vector3 m_lookAtPosition;
        float[] m_lookAtWeights = new float[3];

        public bool applyRootMotion;

        public void SetBool(string name, bool value) { m_bools[name] = value; }
        /// <summary>
        /// An unknown parameter reads as false here, without the warning Unity logs.
        /// </summary>
        public bool GetBool(string name) { bool value; return m_bools.TryGetValue(name, out value) && value; }
        public void SetInteger(string name, int value) { m_ints[name] = value; }
        public int GetInteger(string name) { int value; m_ints.TryGetValue(name, out value); return value; }
        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public float GetFloat(string name) { float value; m_floats.TryGetValue(name, out value); return value; }

        /// <summary>
        /// No state machine consumes the trigger, so it reads as a true bool until set again.
        /// </summary>
        public void SetTrigger(string name) { m_bools[name] = true; }

        /// <summary>
        /// HOST: plays the controller's part by entering a state on a layer.
        /// </summary>
        public void Play(string stateName, int layer = 0) { m_states[layer] = stateName; }

        /// <summary>
        /// Only the state name given to Play is kept, and IsName compares it as a plain string.
        /// Unity also matches layer-qualified names such as "Base Layer.Run" and reports timing
        /// fields that this struct lacks.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string state;
            m_states.TryGetValue(layerIndex, out state);
            return new AnimatorStateInfo(state);
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { m_ikPositions[goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 value; m_ikPositions.TryGetValue(goal, out value); return value; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { m_ikWeights[goal] = value; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float value; m_ikWeights.TryGetValue(goal, out value); return value; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { m_lookAtPosition = lookAtPosition; }

        public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f)
        {
            m_lookAtWeights = new[] { weight, bodyWeight, headWeight };
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.m_bools = new Dictionary<string, bool>(m_bools);
            copy.m_ints = new Dictionary<string, int>(m_ints);
            copy.m_floats = new Dictionary<string, float>(m_floats);
            copy.m_states = new Dictionary<int, string>(m_states);
            copy.m_ikPositions = new Dictionary<AvatarIKGoal, Vector3>(m_ikPositions);
            copy.m_ikWeights = new Dictionary<AvatarIKGoal, float>(m_ikWeights);
            return copy;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float m_stopTime = -1;

        public AudioClip clip;

        /// <summary>
        /// True from PlayOneShot until Stop or one second later.
        /// </summary>
        public bool isPlaying
        {
            get { return Time.time < m_stopTime; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            this.clip = clip;
            m_stopTime = Time.time + 1f;
        }

        public void Stop()
        {
            m_stopTime = -1;
        }
    }

    public struct ParticleCollisionEvent
    {
        /// <summary>
        /// Carries only the collider; Unity's event also has the intersection point, normal and
        /// velocity.
        /// </summary>
        public Component colliderComponent { get; internal set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            // Only flips isPlaying in this stub; nothing is emitted or simulated, unlike Unity.
            foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                system.isPlaying = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                system.isPlaying = false;
            }
        }

        /// <summary>
        /// One event for each collider on other.
        /// </summary>
        public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            foreach (Collider collider in other.GetComponents<Collider>())
            {
                collisionEvents.Add(new ParticleCollisionEvent { colliderComponent = collider });
            }
            return collisionEvents.Count;
        }
    }

    public class LineRenderer : Component
    {
        Dictionary<int, Vector3> m_positions = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) { Vector3 value; m_positions.TryGetValue(index, out value); return value; }

        internal override Component Copy()
        {
            LineRenderer copy = (LineRenderer)base.Copy();
            copy.m_positions = new Dictionary<int, Vector3>(m_positions);
            return copy;
        }
    }
}
