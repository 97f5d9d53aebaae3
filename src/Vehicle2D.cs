using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Vehicle2D : MonoBehaviour
{
    public Transform COM;
	
	private Rigidbody _physics;


    public float maxSpeed = 13.0f;
    public float maxWheelsRotationSpeed = 40.0f;
    public float maxAngularVelocity = 2.0f;

    
    public float tiltPower;

	
	public float torque;
    protected float _currentTorque;
    private float _speed;
	
	protected Vehicle2DParts _parts;

    protected Rigidbody[] rigidbodies;

    private Transform _serviceTransform;

    private Vehicle2DModelStats _modelStats;

	#region Properties

    public Rigidbody physics
    {
        get
        {
            if (_physics == null)
            {
                _physics = gameObject.GetComponent<Rigidbody>();
            }
            return _physics;
        }
    }

    public Vehicle2DModelStats modelStats
    {
        get { 
        if(_modelStats == null){
            _modelStats = new Vehicle2DModelStats(this);
        }
        return _modelStats;
    }
    }

    public float mass
    {
        get { return physics.mass; }
        set { physics.mass = value; }
    }

    public float drag
    {
        get { return physics.drag; }
        set { physics.drag = value; }
    }

    public float angularDrag
    {
        get { return physics.angularDrag; }
        set { physics.angularDrag = value; }
    }

    public Vector2 centerOfMass
    {
        get {
            return new Vector2(COM.transform.localPosition.x, COM.transform.localPosition.y); 
        }
        set {
            Vector3 newPos = COM.transform.localPosition;
            newPos.x = value.x;
            newPos.y = value.y;
            COM.transform.localPosition = newPos;
            }
    }

    public Vehicle2DParts parts
    {
        get
        {
            if (_parts == null)
            {
                _parts = GetComponent<Vehicle2DParts>();
            }
            return _parts;
        }
        
    }

    public Transform serviceTransform
    {
        get {
            if (_serviceTransform == null)
            {
                _serviceTransform = transform.FindChild("Service");
				if(_serviceTransform == null)
				{
					_serviceTransform = new GameObject("Service").GetComponent<Transform>();
					_serviceTransform.parent = gameObject.transform;
					_serviceTransform.localScale = Vector3.one;
					_serviceTransform.localPosition = Vector3.zero;
				}
            }
            return _serviceTransform;
        }
    }

    public bool serviceObjectRenderer
    {
        get { return COM.renderer.enabled; }
        set
        {
            Renderer[] rens = serviceTransform.GetComponentsInChildren<Renderer>();
            foreach (var ren in rens)
            {
                ren.enabled = value;
            }
        }

    }
    public float currentTorque { get { return _currentTorque; } }
    public float speed { get { return _speed; } }

	#endregion

	#region Interface

    public virtual void Awake()
    {
        SmoothFollow.moveCamera = false;
        #if UNITY_EDITOR
        if (serviceTransform.GetComponentInChildren<SpriteRenderer>()!=null)
        {
            foreach (var rend in serviceTransform.GetComponentsInChildren<SpriteRenderer>())
            {
                rend.hideFlags = HideFlags.HideInHierarchy;
            
            }
        }
        #endif
        
    }

	public virtual void  Start()
	{
        #if UNITY_EDITOR
		if (Application.isPlaying)
		{
		#endif

            List<Rigidbody> bodies = new List<Rigidbody>();
            rigidbodies = GetComponentsInChildren<Rigidbody>();
            foreach (var body in rigidbodies)
            {
                if (body.isKinematic != true)
                {
                    bodies.Add(body);
                }
            }
            rigidbodies = bodies.ToArray();
		    ApplyLimitations();
		#if UNITY_EDITOR
		}
		#endif
	}

    void Update()
    {
        if (transform.eulerAngles.z > 50f)
        {
            
            if ((int)gameObject.GetComponent<Rigidbody>().velocity.magnitude == 0)
            {
            }
        }
    }
	
	/// <summary>
	/// Update this instance for set physics.
	/// </summary>
	public virtual void FixedUpdate ()
	{
        foreach (var wheel in parts.wheels)
        {
            wheel.SetTorque(_currentTorque);

        }
        CalmSpeed();
        _speed = rigidbody.velocity.x;

	}
	
	#endregion
	
	#region Methods

    public void SetTorque(float power)
    {
         _currentTorque = power * torque;
    }
    public void SetTilt(float power)
    {
        rigidbody.AddTorque(Vector3.back * tiltPower * power);
    }

    public void CalmSpeed()
    {
        foreach (var body in rigidbodies)
        {

            body.velocity = Vector3.ClampMagnitude(body.velocity, maxSpeed);
        }
        
    }

    public void StepOnBrake()
    {
        foreach (var wheel in parts.wheels)
            {
                wheel.Lock();
            }
    }

    public void ReleaseWheels()
    {
        foreach (var wheel in parts.wheels)
        {
            wheel.Release();
        }
    }

    protected virtual void ApplyLimitations()
    {
        physics.centerOfMass = COM.localPosition;
        physics.maxAngularVelocity = maxAngularVelocity;
        foreach (var wheel in parts.wheels)
        {
            wheel.physics.maxAngularVelocity = maxWheelsRotationSpeed;
        }

    }
    #endregion
    private void OnTriggerEnter(Collider obj)
    {
        if (obj.name == "Cave" || obj.name == "Cave1")
        {
            SmoothFollow.moveCamera = true;
        }
        
    }
    private void OnTriggerExit(Collider obj)
    {
        if (obj.name == "Cave" || obj.name == "Cave1")
        {
            SmoothFollow.moveCamera = false;
        }
        
    }

}
