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
    protected float _currentTorgue;
    private float _speed;
	
	protected Vehicle2DParts _parts;

    protected Rigidbody[] rigidbodys;

    private Transform _serviceTransfrom;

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

    public Transform serviceTransfrom
    {
        get {
            if (_serviceTransfrom == null)
            {
                _serviceTransfrom = transform.FindChild("Service");
				if(_serviceTransfrom == null)
				{
					_serviceTransfrom = new GameObject("Service").GetComponent<Transform>();
					_serviceTransfrom.parent = gameObject.transform;
					_serviceTransfrom.localScale = Vector3.one;
					_serviceTransfrom.localPosition = Vector3.zero;
				}
            }
            return _serviceTransfrom;
        }
    }

    public bool serviceOjectRenderer
    {
        get { return COM.renderer.enabled; }
        set
        {
            Renderer[] rens = serviceTransfrom.GetComponentsInChildren<Renderer>();
            foreach (var ren in rens)
            {
                ren.enabled = value;
            }
        }

    }
    public float currentTorgue { get { return _currentTorgue; } }
    public float speed { get { return _speed; } }

	#endregion

	#region Enterface

    public virtual void Awake()
    {
        SmoothFollow.moveCamera = false;
        #if UNITY_EDITOR
        if (serviceTransfrom.GetComponentInChildren<SpriteRenderer>()!=null)
        {
            foreach (var rend in serviceTransfrom.GetComponentsInChildren<SpriteRenderer>())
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

            List<Rigidbody> bodys = new List<Rigidbody>();
            rigidbodys = GetComponentsInChildren<Rigidbody>();
            foreach (var body in rigidbodys)
            {
                if (body.isKinematic != true)
                {
                    bodys.Add(body);
                }
            }
            rigidbodys = bodys.ToArray();
		    ApplayLimitations();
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
            wheel.SetTorgue(_currentTorgue);

        }
        CalmSpeed();
        _speed = rigidbody.velocity.x;

	}
	
	#endregion
	
	#region Methods

    public void SetTorque(float power)
    {
         _currentTorgue = power * torque;
    }
    public void SetTilt(float power)
    {
        rigidbody.AddTorque(Vector3.back * tiltPower * power);
    }

    public void CalmSpeed()
    {
        foreach (var body in rigidbodys)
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

    protected virtual void ApplayLimitations()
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
