// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// The agent moves its object toward its destination at its speed each frame, in a straight line (no navigation mesh here).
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

        void Update()
        {
            if (isStopped || !m_destination.HasValue)
            {
                return;
            }
            Vector3 offset = m_destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            velocity = offset.magnitude > step ? offset.normalized * speed : Vector3.zero;
            transform.position = offset.magnitude > step ? transform.position + velocity * Time.deltaTime : m_destination.Value;
        }
    }
}
