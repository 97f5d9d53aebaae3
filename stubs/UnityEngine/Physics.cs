// Stand-in for Unity 4's physics and terrain components, plain: a torque changes angular velocity at once and
// nothing moves by itself; the start places the truck and delivers the triggers.
namespace UnityEngine
{
    public enum RigidbodyConstraints { None, FreezeRotationZ }

    public class Rigidbody : Component
    {
        private RigidbodyConstraints _constraints;

        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7f;
        public bool isKinematic;
        public Vector3 centerOfMass;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>FreezeRotationZ stops any turning about z.</summary>
        public RigidbodyConstraints constraints
        {
            get { return _constraints; }
            set
            {
                _constraints = value;
                if (value == RigidbodyConstraints.FreezeRotationZ) angularVelocity.z = 0f;
            }
        }

        /// <summary>Angular velocity grows by torque / mass a second, up to maxAngularVelocity.</summary>
        public void AddTorque(Vector3 torque)
        {
            if (constraints == RigidbodyConstraints.FreezeRotationZ) torque.z = 0f;
            angularVelocity = Vector3.ClampMagnitude(angularVelocity + torque * (Time.deltaTime / mass), maxAngularVelocity);
        }
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
    }

    public class Collider : Component
    {
        public PhysicMaterial material;
    }

    public class SphereCollider : Collider { }

    public class BoxCollider : Collider { }

    public class TerrainData : Object
    {
        public Vector3 size;
    }

    /// <summary>A tile of ground; its neighbours only matter to the renderer, which is not here.</summary>
    public class Terrain : Behaviour
    {
        public TerrainData terrainData;

        public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom) { }

        public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
        {
            GameObject go = new GameObject("Terrain");
            go.AddComponent<Terrain>().terrainData = assignTerrain;
            return go;
        }
    }
}
