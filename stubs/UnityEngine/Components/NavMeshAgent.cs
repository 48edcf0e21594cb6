// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// The agent keeps its destination and settings; it does not move its object (no navigation mesh here).
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3? m_destination;
        Vector3? m_nextPosition;

        public float speed { get; set; } = 3.5f;

        public float radius { get; set; } = 0.5f;

        public bool updateRotation { get; set; } = true;

        public Vector3 velocity { get; set; }

        public bool isStopped { get; set; }

        public bool pathPending
        {
            get { return false; }
        }

        public NavMeshPathStatus pathStatus
        {
            get { return NavMeshPathStatus.PathComplete; }
        }

        public Vector3 destination
        {
            get { return m_destination ?? transform.position; }
            set { SetDestination(value); }
        }

        public Vector3 nextPosition
        {
            get { return m_nextPosition ?? transform.position; }
            set { m_nextPosition = value; }
        }

        public float remainingDistance
        {
            get { return m_destination.HasValue ? Vector3.Distance(transform.position, m_destination.Value) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            isStopped = false;
            return true;
        }

        public void Stop(bool stopUpdates = false)
        {
            isStopped = true;
            velocity = Vector3.zero;
        }
    }
}
