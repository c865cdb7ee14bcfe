// Engine stand-in (not the Unity engine): navigation on a flat world. Paths are straight lines and
// an agent walks toward its destination at its speed each frame, on the floor under it.
namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
        public bool hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
        public static int GetNavMeshLayerFromName(string layerName) { return layerName == "Default" ? 0 : -1; }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float angularSpeed = 120f;
        bool conRuta, parado;
        Vector3 destino;

        public Vector3 destination
        {
            get { return conRuta ? destino : transform.position; }
            // As the engine of these scripts does, a new destination resumes a stopped agent.
            set { destino = value; conRuta = true; parado = false; }
        }
        public bool hasPath { get { return conRuta; } }
        // Paths are worked out at once, so none is ever pending.
        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return conRuta ? Vector3.Distance(Flat(transform.position), Flat(destino)) : 0f; } }
        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
        public bool SetPath(NavMeshPath path)
        {
            if (path.status == NavMeshPathStatus.PathInvalid || path.corners.Length == 0) return false;
            destination = path.corners[path.corners.Length - 1];
            return true;
        }
        public void ResetPath() { conRuta = false; }
        public void Stop() { parado = true; velocity = Vector3.zero; }
        public void Stop(bool stopUpdates) { Stop(); }
        public void Resume() { parado = false; }

        const float Escalon = 0.5f;
        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        internal void Tick(float dt)
        {
            velocity = Vector3.zero;
            if (!conRuta || parado) return;
            Vector3 pos = transform.position;
            Vector3 falta = Flat(destino) - Flat(pos);
            float dist = falta.magnitude;
            if (dist <= Mathf.Max(stoppingDistance, 0.01f)) { if (dist <= 0.01f) conRuta = false; return; }
            float paso = Mathf.Min(speed * dt, dist);
            Vector3 dir = falta / dist;
            Vector3 siguiente = new Vector3(pos.x + dir.x * paso, destino.y, pos.z + dir.z * paso);
            // It keeps to the floor (the Floor layer) at its height, up or down a step at most, so
            // it climbs no higher ground; with no floor there it takes its destination's height.
            float suelo;
            if (Physics.Apoyo(gameObject, new Vector3(siguiente.x, pos.y + Escalon, siguiente.z), pos.y - Escalon, out suelo, 1 << LayerMask.NameToLayer("Floor"))) siguiente.y = suelo;
            transform.position = siguiente;
            transform.rotation = Quaternion.LookRotation(dir);
            velocity = dir * speed;
        }
    }
}
