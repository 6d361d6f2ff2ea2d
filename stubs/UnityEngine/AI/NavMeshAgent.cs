// Stand-in for the engine's navigation agent (see shared/engine.md): each frame it moves its object
// straight toward the destination at its speed, in x and z, unless stopped.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8;
        public bool isStopped;
        bool hasPath;
        Vector3 target;

        public Vector3 destination
        {
            get => hasPath ? target : transform.position;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        public bool pathPending => false;

        public float remainingDistance => hasPath ? Flat(target - transform.position).magnitude : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float step)
        {
            if (!hasPath || isStopped)
                return;
            Vector3 way = Flat(target - transform.position);
            float reach = speed * step;
            transform.position += way.magnitude <= reach ? way : way.normalized * reach;
        }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
    }
}
