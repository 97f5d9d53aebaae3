using UnityEngine;

[System.Serializable]
public class Wheel2D : MonoBehaviour
{
	public bool IsHiddenInEdiitor;

	private PhysicMaterial _wheelMaterial;
	private Rigidbody _physics;
    private bool _IsOnBrake;
    private Collider _wheelCollider;
    private Suspension2D _suspension;
    private ConfigurableJoint _wheelJoint;

    public bool IsConnectedToEngine = true;

    #region Vehicle properties

    public Vector3 pos
    {
        get { return suspension.transform.localPosition; }
        set { suspension.transform.localPosition = value; }

    }

    //e.g. tire tread
    public float tenacity
    {
        get { return wheelMaterial.dynamicFriction; }
        set { 
            wheelMaterial.dynamicFriction = value;
            wheelCollider.material = wheelMaterial;  }
    }

    public float mass
    {
        get { return physics.mass; }
        set { physics.mass = value; }
    }

    public float size
    {
        get { return suspension.transform.localScale.x; }
        set { suspension.transform.localScale = Vector3.one * value; }
    }

    #endregion

    #region Properties

    public PhysicMaterial wheelMaterial
    {
        get
        {
            if (_wheelMaterial == null)
            {
                if (wheelCollider.material != null)
                {
                    _wheelMaterial = wheelCollider.material;

                }
                else
                {
                    _wheelMaterial = new PhysicMaterial();
                    wheelCollider.material = _wheelMaterial;
                }
            }
            return _wheelMaterial;
        }
    }

	public Suspension2D suspension
	{
		get{
            if (_suspension == null)
            {
                _suspension = wheelJoint.connectedBody.gameObject.GetComponent<Suspension2D>();
            }
			return _suspension;
		}	
	}

	public Rigidbody physics
	{
		get{
			if(_physics == null)
			{
				_physics = gameObject.GetComponent<Rigidbody>();
			}
			return _physics;
		}
        
        
	}

    public ConfigurableJoint wheelJoint
    {
        get
        {
            if (_wheelJoint == null)
            {
                _wheelJoint = GetComponent<ConfigurableJoint>();
            }
            return _wheelJoint;
        }
    }

    public Vector3 suspensionRotation
    {
        get { return suspension.transform.eulerAngles; }
        set { suspension.transform.rotation = Quaternion.Euler(value); }
    }

    public float angularSpeed
    {
        get { return physics.angularVelocity.z; }
    }

    public Collider wheelCollider
    {
        get
        {
            if (_wheelCollider == null)
            {
                _wheelCollider = gameObject.transform.GetComponentInChildren<SphereCollider>();
            }
            return _wheelCollider;
        }
    }

    public float suspensionCompressionDistance
    {
        get { return suspension.Stroke - Vector3.Distance(suspension.transform.position, suspension.limitRenderer.position); }
    }

    public int suspensionCompressionPercentage
    {
        get {
            float per = suspensionCompressionDistance * 100 / (suspension.Limit*2);
            return Mathf.Clamp(Mathf.CeilToInt(per),0,100);
        }
    }

    public bool IsOnBrake{
        get{ return _IsOnBrake;}
    }
	#endregion
		
	#region Interface
	
	private void Awake () 
	{
        suspension.UpdateLimitRenderer();

        #if UNITY_EDITOR
		if (IsHiddenInEdiitor)
		{
			suspension.limitRenderer.hideFlags = HideFlags.HideInHierarchy;
			suspension.hideFlags = HideFlags.HideInHierarchy;
		}
		else
		{
			suspension.limitRenderer.hideFlags = HideFlags.None;
			suspension.hideFlags = HideFlags.None;
		}
		#endif
	}

    void Update()
    {
        WheelCollision.wheelAngularVelocity = physics.angularVelocity.z;
        if (V2DInputController.next && Application.loadedLevel==12)
        {
            gameObject.GetComponent<Animation>().Play();
        }
    }
	

	/// <summary>
	/// Применяет к колесу крутящий момент
	/// </summary>
	public void SetTorque (float torque)
	{
        if (IsConnectedToEngine && !IsOnBrake)
        {
            physics.AddTorque(Vector3.back * torque);
        }
        
	}

    public void Lock()
    {
        physics.constraints = RigidbodyConstraints.FreezeRotationZ;
        _IsOnBrake = true;
      
    }

    public void Release()
    {
        physics.constraints = RigidbodyConstraints.None;
        _IsOnBrake = false;
    }
    public void SetName(string wheelName)
    {
        if (!name.Equals(wheelName))
        {
            name = wheelName;
        }
        suspension.SetName(wheelName);

    }

    public void Remove()
    {
        Destroy(suspension.gameObject);
    }

    public void RemoveInEditor()
    {
        DestroyImmediate(suspension.limitRenderer.gameObject);
        DestroyImmediate(suspension.gameObject);
    }
	#endregion

}
