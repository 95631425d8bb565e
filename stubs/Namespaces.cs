// Stand-ins for the engine's UI and navigation (UnityEngine.UI, UnityEngine.AI), the standard
// assets' virtual joysticks (UnityStandardAssets.CrossPlatformInput), and placeholders for TMPro and
// GameDataEditor, which the game's scripts name in using lines only.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination at its speed, each frame, until
    /// it is within stoppingDistance.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool updatePosition = true;
        public bool updateRotation = true;
        Vector3? destination;

        public float remainingDistance => destination.HasValue ? (destination.Value - transform.position).magnitude : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void Move(Vector3 offset) => transform.position += offset;

        internal void Advance()
        {
            if (isStopped || !updatePosition || remainingDistance <= stoppingDistance) return;
            Vector3 way = destination.Value - transform.position;
            float reach = speed * Time.deltaTime;
            transform.position += way.magnitude <= reach ? way : way.normalized * reach;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        /// <summary>Host only: where the player holds that virtual stick.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}

namespace TMPro
{
    /// <summary>Placeholder: the scripts name this namespace and use nothing in it.</summary>
    class Placeholder { }
}

namespace GameDataEditor
{
    /// <summary>Placeholder: the scripts name this namespace and use nothing in it.</summary>
    class Placeholder { }
}
