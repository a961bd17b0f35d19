/*
 * Drives the on-screen look of a car from its physics each frame: spinning and positioning the
 * four wheel meshes, turning the steering wheel, tilting the body shell, and laying rear-wheel
 * skidmarks and tyre smoke. Start caches the car controller, the scene's Skidmarks object and its
 * particle emitter, and per-wheel lateral offsets into four WheelVisualData records indexed FL,
 * FR, RL, RR. Update first runs DoWheelVisuals for each wheel to spin meshes and emit effects,
 * then DoWheelPosition to place and steer them, then the body motion. Update calls Start itself if
 * initialisation has not happened yet, so ordering against other scripts does not matter.
 */
using UnityEngine;

public class CarVisuals : MonoBehaviour
{
	public MeshShadow meshShadow;
	public Transform Camera_Target;
	public Transform PivotFL;
	public Transform PivotFR;
	public Transform PivotRL;
	public Transform PivotRR;
	public Transform MeshFL;
	public Transform MeshFR;
	public Transform MeshRL;
	public Transform MeshRR;
	public Transform SteeringWheel;
	public GameObject CollidersGroupParking;
	public GameObject CollidersGroupIgonr;
	public Collider[] ignoredColliders;
	public Collider[] parkingColliders;
	public float forwardSkidmarksBegin = 1.5f;
	public float forwardSkidmarksRange = 1f;
	public float sidewaysSkidmarksBegin = 1.5f;
	public float sidewaysSkidmarksRange = 1f;
	public float skidmarksOffset;
	public float skidmarksWidth = 0.275f;
	public float forwardSmokeBegin = 5f;
	public float forwardSmokeRange = 3f;
	public float sidewaysSmokeBegin = 4f;
	public float sidewaysSmokeRange = 3f;
	public float smokeStartTime = 2f;
	public float smokePeakTime = 8f;
	public float smokeMaxTime = 10f;
	public float wheelGroundedBias = 0.02f;
	public float steeringWheelMax = 520f;
	private CarControl m_Car;
	private Skidmarks m_skidmarks;
	private ParticleEmitter m_skidSmoke;
	private WheelVisualData[] m_wheelData;
	private int ignoredCollidersLayer;
	public bool Inicialized;
	private float lerped_steer_with_now_friction;
	public float Skid;
	public GameObject gfxCarBody;
	private bool firstFrame = true;
	private float frontVelocity0;
	private float frontVelocity1;
	private float rightDampingLerp;
	private float frontDampingLerp;

	private void OnEnable()
	{
		this.meshShadow.gameObject.SetActive(true);
		this.meshShadow.target = this.transform;
	}

	private void OnDisable()
	{
		if (this.meshShadow != null && this.meshShadow.gameObject != null)
		{
			this.meshShadow.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The Inicialized guard lets Update call this early without the work being repeated when Unity
	/// later calls Start. Only BoxCollider children of the ignore group are collected, and a
	/// Skidmarks component must exist in the scene.
	/// </summary>
	private void Start()
	{
		if (this.Inicialized)
		{
			return;
		}
		this.ignoredColliders = this.CollidersGroupIgonr.transform.GetComponentsInChildren<BoxCollider>();
		this.ignoredCollidersLayer = this.CollidersGroupIgonr.layer;
		this.m_Car = this.GetComponent<CarControl>();
		this.m_skidmarks = UnityEngine.Object.FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
		this.m_skidSmoke = this.m_skidmarks.GetComponentInChildren<ParticleEmitter>();
		this.m_wheelData = new WheelVisualData[4];
		for (int i = 0; i < this.m_wheelData.Length; i++)
		{
			this.m_wheelData[i] = new WheelVisualData();
		}
		// Each offset is the sideways distance, in car-local x, from the wheel collider to its
		// visual pivot. DoWheelPosition adds it back so the mesh sits at the pivot rather than the
		// collider.
		this.m_wheelData[0].colliderOffset = this.transform.InverseTransformDirection(this.PivotFL.position - this.m_Car.WheelFL.transform.position).x;
		this.m_wheelData[1].colliderOffset = this.transform.InverseTransformDirection(this.PivotFR.position - this.m_Car.WheelFR.transform.position).x;
		this.m_wheelData[2].colliderOffset = this.transform.InverseTransformDirection(this.PivotRL.position - this.m_Car.WheelRL.transform.position).x;
		this.m_wheelData[3].colliderOffset = this.transform.InverseTransformDirection(this.PivotRR.position - this.m_Car.WheelRR.transform.position).x;
		// Left wheels subtract and right wheels add skidmarksOffset, so a positive value pushes
		// both marks further from the car's centre line.
		this.m_wheelData[0].skidmarkOffset = this.m_wheelData[0].colliderOffset - this.skidmarksOffset;
		this.m_wheelData[1].skidmarkOffset = this.m_wheelData[1].colliderOffset + this.skidmarksOffset;
		this.m_wheelData[2].skidmarkOffset = this.m_wheelData[2].colliderOffset - this.skidmarksOffset;
		this.m_wheelData[3].skidmarkOffset = this.m_wheelData[3].colliderOffset + this.skidmarksOffset;
		this.Inicialized = true;
	}

	private void Update()
	{
		if (!this.Inicialized)
		{
			this.Start();
		}
		this.DoWheelVisuals(this.m_Car.WheelFL, this.MeshFL, this.PivotFL, this.m_wheelData[0], true);
		this.DoWheelVisuals(this.m_Car.WheelFR, this.MeshFR, this.PivotFR, this.m_wheelData[1], true);
		this.DoWheelVisuals(this.m_Car.WheelRL, this.MeshRL, this.PivotRL, this.m_wheelData[2], false);
		this.DoWheelVisuals(this.m_Car.WheelRR, this.MeshRR, this.PivotRR, this.m_wheelData[3], false);
		float steerL = this.m_Car.getSteerL();
		float steerR = this.m_Car.getSteerR();
		// The sign comes from the lateral velocity, so the angle between velocity and heading
		// becomes a signed slip angle, negative when sliding left.
		float slipSign = Mathf.Sign(Vector3.Dot(this.rigidbody.velocity, this.transform.right));
		float slipAngle = slipSign * Vector3.Angle(this.rigidbody.velocity, this.transform.forward);
		// With a factor of 1 the result is simply the slip angle clamped to ±steerMax.
		this.lerped_steer_with_now_friction = Mathf.Lerp(this.lerped_steer_with_now_friction, Mathf.Clamp(slipAngle, -this.m_Car.steerMax, this.m_Car.steerMax), 1f);
		// Grows with sideways speed and more so at high forward speed. For example, rightVelocity
		// 0.1 and forwardSpeed 50 give 5·0.1·1.0 = 0.5.
		float frictionBlend = Mathf.Abs(5f * this.m_Car.rightVelocity * (0.5f + 0.01f * this.m_Car.forwardSpeed));
		// Lerp clamps its factor, so a blend of 1 or more makes the inner value the slip angle,
		// and the outer step moves 90% of the way there. Steer 10 and slip 30 give 28.
		steerL = Mathf.Lerp(steerL, Mathf.Lerp(steerL, this.lerped_steer_with_now_friction, frictionBlend), 0.9f);
		steerR = Mathf.Lerp(steerR, Mathf.Lerp(steerR, this.lerped_steer_with_now_friction, frictionBlend), 0.9f);
		// Half of Negatyw is used, negated on the left wheels so both sides lean symmetrically.
		// Rear wheels are passed zero steer.
		float camber = this.m_Car.Negatyw / 2f;
		float caster = this.m_Car.Caster;
		this.DoWheelPosition(this.m_Car.WheelFL, this.PivotFL, steerL, this.m_wheelData[0], -camber, caster);
		this.DoWheelPosition(this.m_Car.WheelFR, this.PivotFR, steerR, this.m_wheelData[1], camber, caster);
		this.DoWheelPosition(this.m_Car.WheelRL, this.PivotRL, 0f, this.m_wheelData[2], -camber, caster);
		this.DoWheelPosition(this.m_Car.WheelRR, this.PivotRR, 0f, this.m_wheelData[3], camber, caster);
		// Every frame this puts the ignored colliders back on the layer the group had when Start
		// ran.
		foreach (Collider collider in this.ignoredColliders)
		{
			collider.gameObject.layer = this.ignoredCollidersLayer;
		}
		if (this.SteeringWheel)
		{
			float steer = this.m_Car.steerInput >= 0f ? steerR : steerL;
			// Full steer (equal to steerMax) turns the wheel by -steeringWheelMax, -520° by
			// default. The side being steered toward decides which front wheel's angle is shown.
			this.SteeringWheel.localEulerAngles = new Vector3(this.SteeringWheel.localEulerAngles.x, this.SteeringWheel.localEulerAngles.y, -this.steeringWheelMax * steer / this.m_Car.steerMax);
		}
		float sideVelocity = Vector3.Dot(base.transform.right, base.rigidbody.velocity);
		// Forward speed is divided by 4 and clamped to ±3, then divided by 3, so it lies in [-1,
		// 1] and saturates at 12 m/s.
		this.frontVelocity1 = Mathf.Clamp(Vector3.Dot(base.transform.forward, base.rigidbody.velocity / 4f), -3f, 3f) / 3f;
		// The delta time is clamped to at least 0.001 so a zero-length frame cannot divide by
		// zero.
		float frontAcceleration = (this.frontVelocity1 - this.frontVelocity0) / Mathf.Clamp(Time.deltaTime, 0.001f, 10f);
		// Only deceleration raises the nose-dive factor toward 1. A drop of 10 normalised units
		// per second drives it fully, and the next line makes it fade back toward 0.
		this.frontDampingLerp = Mathf.Lerp(this.frontDampingLerp, 1f, Mathf.Clamp01(-frontAcceleration / 10f));
		this.frontDampingLerp = Mathf.Lerp(this.frontDampingLerp, 0f, Time.deltaTime);
		this.rightDampingLerp = Mathf.Lerp(this.rightDampingLerp, sideVelocity, Time.deltaTime / 3f);
		// A 15 rad/s wobble of amplitude 0.15·damping is added on top of last frame's normalised
		// forward speed.
		float pitch = 0.15f * this.frontDampingLerp * Mathf.Sin(Time.time * 15f) + this.frontVelocity0;
		// The roll wobble fades as sideways speed nears 100 m/s, and at that speed it is gone.
		float roll = this.rightDampingLerp * Mathf.Sin(Time.time * 15f) * (1f - Mathf.Clamp01(Mathf.Abs(sideVelocity / 100f)));
		roll /= 35f;
		// Steady lean is sideways speed / 8 degrees, so 8 m/s of slide gives 1° of roll. Pitch
		// reaches about 1.8° at full forward speed.
		this.gfxCarBody.transform.localRotation = Quaternion.Euler(new Vector3(1.8f * pitch, 0f, roll + sideVelocity / 8f));
		// This is kept so next frame's acceleration can be computed from it.
		this.frontVelocity0 = this.frontVelocity1;
	}

	private void DoWheelVisuals(CarWheel Wheel, Transform Graphic, Transform Pivot, WheelVisualData wheelData, bool front)
	{
		// The flag is shared by all wheels, so only the first call (front left) of the first
		// Update is skipped.
		if (this.firstFrame)
		{
			this.firstFrame = false;
			return;
		}
		WheelCollider wheelCollider = Wheel.getWheelCollider();
		WheelHit wheelHit;
		if (wheelCollider.GetGroundHit(out wheelHit))
		{
			// Contact-point velocity is taken relative to any moving body underneath, so a car
			// resting on a moving platform does not look as if it is sliding.
			wheelData.wheelVelocity = this.rigidbody.GetPointVelocity(wheelHit.point);
			if (wheelHit.collider.attachedRigidbody)
			{
				wheelData.wheelVelocity -= wheelHit.collider.attachedRigidbody.GetPointVelocity(wheelHit.point);
			}
			// Expressed in pivot space, so z is speed along the wheel's rolling direction.
			wheelData.groundSpeed = Pivot.transform.InverseTransformDirection(wheelData.wheelVelocity);
			float peakSlip = Wheel.getForwardPeakSlip();
			float maxSlip = Wheel.getForwardMaxSlip();
			float motorInput = Wheel.motorInput;
			float brakeInput = Wheel.brakeInput;
			// Positive means drive outweighs brake, and negative means braking.
			float input = Mathf.Abs(motorInput) - brakeInput;
			float wheelSpeed;
			if (input >= 0f)
			{
				// Any drive beyond the peak slip becomes extra spin added to ground speed, and it
				// is reversed when motor input is negative.
				this.Skid = input - peakSlip;
				if (this.Skid > 0f)
				{
					wheelSpeed = Mathf.Abs(wheelData.groundSpeed.z) + this.Skid;
					if (motorInput < 0f)
					{
						wheelSpeed = -wheelSpeed;
					}
				}
				else
				{
					wheelSpeed = wheelData.groundSpeed.z;
				}
			}
			else
			{
				// InverseLerp is clamped: the factor is 1 when the net braking equals peakSlip and
				// 0 at maxSlip. The mesh therefore slows from rolling toward locked as braking
				// rises.
				this.Skid = Mathf.InverseLerp(maxSlip, peakSlip, -input);
				wheelSpeed = wheelData.groundSpeed.z * this.Skid;
			}
			if (this.m_Car.serviceMode)
			{
				// Service mode shows the collider's own rpm converted to m/s instead of the
				// estimate.
				wheelSpeed = this.RpmToMs(wheelCollider.rpm, wheelCollider.radius * Wheel.transform.lossyScale.y);
			}
			// m/s ÷ radius gives rad/s, and Rad2Deg turns that into degrees. At 10 m/s on a 0.5
			// radius the mesh turns about 1146° per second.
			Graphic.Rotate(wheelSpeed / (wheelCollider.radius * Wheel.transform.lossyScale.y) * Time.deltaTime * Mathf.Rad2Deg, 0f, 0f);
			// Effects are drawn only for rear wheels, at high or ultra graphics, and while the
			// Skidmarks object is active.
			if ((PerformaceCheck.gfx_high || PerformaceCheck.gfx_ultra) && !front && this.m_skidmarks.gameObject.activeSelf)
			{
				// While a mark strip is running, sampling waits until one fixed timestep has built
				// up. With no strip, it samples at once.
				if (wheelData.lastSkidmark != -1 && wheelData.skidmarkTime < Time.fixedDeltaTime)
				{
					wheelData.skidmarkTime += Time.deltaTime;
				}
				else
				{
					// dt is the time since the last sample, and it falls back to this frame's
					// delta when none has built up.
					float dt = wheelData.skidmarkTime;
					if (dt == 0f)
					{
						dt = Time.deltaTime;
					}
					wheelData.skidmarkTime = 0f;
					// With the defaults, marks start at slip ratio 1.5 and are full at 2.5, so a
					// ratio of 2 gives 0.5.
					float forwardAmount = Mathf.InverseLerp(this.forwardSkidmarksBegin, this.forwardSkidmarksBegin + this.forwardSkidmarksRange, Mathf.Abs(Wheel.getForwardSlipRatio()));
					float sidewaysAmount = Mathf.InverseLerp(this.sidewaysSkidmarksBegin, this.sidewaysSkidmarksBegin + this.sidewaysSkidmarksRange, Mathf.Abs(Wheel.getSidewaysSlipRatio()));
					float intensity = Mathf.Max(forwardAmount, sidewaysAmount);
					float skidSlipThreshold = Mathf.Min(this.forwardSkidmarksBegin, 2f);
					// When locked up under braking, ground speed plus the threshold drives the
					// mark instead. With a threshold of 1.5 and a ground speed of 0.5, it reads
					// |2.0|, which gives 0.5.
					if (input < 0f && Mathf.Abs(Wheel.getForwardSlipRatio()) >= skidSlipThreshold)
					{
						forwardAmount = Mathf.InverseLerp(this.forwardSkidmarksBegin, this.forwardSkidmarksBegin + this.forwardSkidmarksRange, Mathf.Abs(wheelData.groundSpeed.z + skidSlipThreshold));
						intensity = Mathf.Max(forwardAmount, sidewaysAmount);
					}
					// Marks appear only on colliders without a physic material. Returning -1 ends
					// the strip, so the next mark starts a new one.
					if (intensity > 0f && !wheelHit.collider.sharedMaterial)
					{
						// The point is moved ahead by the wheel's travel over dt and sideways by
						// the offset. Opacity is scaled by contact force over spring stiffness,
						// capped at 1, and the previous index chains the segments.
						wheelData.lastSkidmark = this.m_skidmarks.AddSkidMark(wheelHit.point + wheelData.wheelVelocity * dt + base.transform.right * wheelData.skidmarkOffset, wheelHit.normal, intensity * Mathf.Clamp01(wheelHit.force / wheelCollider.suspensionSpring.spring), this.skidmarksWidth, wheelData.lastSkidmark);
					}
					else
					{
						wheelData.lastSkidmark = -1;
					}
					forwardAmount = Mathf.InverseLerp(this.forwardSmokeBegin, this.forwardSmokeBegin + this.forwardSmokeRange, Mathf.Abs(Wheel.getForwardSlipRatio()));
					// Sideways smoke is further scaled by the wheel's drift factor.
					sidewaysAmount = Mathf.InverseLerp(this.sidewaysSmokeBegin, this.sidewaysSmokeBegin + this.sidewaysSmokeRange, Mathf.Abs(Wheel.getSidewaysSlipRatio())) * Wheel.getDriftFactor();
					intensity = Mathf.Max(forwardAmount, sidewaysAmount);
					float smokeIntensity = wheelData.skidSmokeIntensity;
					// Sideways slip lifts the stored level to at least sidewaysAmount ×
					// smokePeakTime, for example 0.5 × 8 = 4.
					if (sidewaysAmount > 0f && smokeIntensity < sidewaysAmount * this.smokePeakTime)
					{
						smokeIntensity = sidewaysAmount * this.smokePeakTime;
					}
					float smokeSlipThreshold = Mathf.Min(this.forwardSmokeBegin, 2f);
					if (input < 0f && Mathf.Abs(Wheel.getForwardSlipRatio()) >= smokeSlipThreshold)
					{
						forwardAmount = Mathf.InverseLerp(this.forwardSmokeBegin, this.forwardSmokeBegin + this.forwardSmokeRange, Mathf.Abs(wheelData.groundSpeed.z + smokeSlipThreshold));
						intensity = Mathf.Max(forwardAmount, sidewaysAmount);
						if (smokeIntensity < this.smokeStartTime)
						{
							smokeIntensity = this.smokeStartTime;
						}
					}
					if (intensity > 0f)
					{
						// The stored level grows at 3 per second while smoking and falls at 0.5
						// per second otherwise.
						smokeIntensity += 3f * dt;
					}
					else
					{
						smokeIntensity -= dt / 2f;
					}
					// The level is then recombined. For example, sideways 0.5, level 4.06 and
					// intensity 0.6 give 0.5 + 2.03 + 0.2 = 2.73.
					smokeIntensity = sidewaysAmount + smokeIntensity / 2f + intensity / 3f;
					if (smokeIntensity >= this.smokeMaxTime)
					{
						smokeIntensity = this.smokeMaxTime;
					}
					else if (smokeIntensity < 0f)
					{
						smokeIntensity = 0f;
					}
					// Emission scales with where the level sits between smokeStartTime and
					// smokePeakTime, so 5 with the defaults 2 and 8 gives 0.5.
					intensity *= Mathf.InverseLerp(this.smokeStartTime, this.smokePeakTime, smokeIntensity);
					// Smoke starts half a wheel radius above the contact point.
					Vector3 smokePos = wheelHit.point + base.transform.up * wheelCollider.radius * Wheel.transform.lossyScale.y * 0.5f + base.transform.right * wheelData.skidmarkOffset;
					if (intensity > 0f && !wheelHit.collider.sharedMaterial)
					{
						float emissionRate = UnityEngine.Random.Range(this.m_skidSmoke.minEmission, this.m_skidSmoke.maxEmission);
						float emitStart = wheelData.skidSmokeTime * emissionRate;
						float emitEnd = Time.time * emissionRate;
						// This counts the whole emission ticks crossed since the last sample. At
						// rate 20, from 1.0 s to 1.07 s the ticks run from 20 to 21.4, giving 22 −
						// 20 = 2 particles.
						int emitCount = Mathf.CeilToInt(emitEnd) - Mathf.CeilToInt(emitStart);
						int firstEmit = Mathf.CeilToInt(emitStart);
						Vector3 smokeVelocity = wheelCollider.transform.TransformDirection(this.m_skidSmoke.localVelocity) + this.m_skidSmoke.worldVelocity;
						// Wheel spin faster than the ground throws smoke backward along the pivot,
						// at one eighth of the speed difference.
						smokeVelocity += Pivot.forward * (wheelData.groundSpeed.z - wheelSpeed) * 0.125f;
						smokeVelocity += wheelData.wheelVelocity * this.m_skidSmoke.emitterVelocityScale;
						for (int i = 0; i < emitCount; i++)
						{
							// Each particle is placed along the path from the last smoke position
							// to the current one, so smoke stays continuous at any frame rate.
							float t = Mathf.InverseLerp(emitStart, emitEnd, firstEmit + i);
							Vector3 positionJitter = new Vector3(UnityEngine.Random.Range(-0.08f, 0.08f), 0f, UnityEngine.Random.Range(-0f, 0f));
							Vector3 velocityJitter = new Vector3(UnityEngine.Random.Range(-this.m_skidSmoke.rndVelocity.x, this.m_skidSmoke.rndVelocity.x), UnityEngine.Random.Range(-this.m_skidSmoke.rndVelocity.y, this.m_skidSmoke.rndVelocity.y), UnityEngine.Random.Range(-this.m_skidSmoke.rndVelocity.z, this.m_skidSmoke.rndVelocity.z));
							// Perlin noise over time, seeded by the wheel's local position, gives
							// each wheel its own size pattern of about 0.1 to 1.3 × minSize.
							float size = (0.1f + 1.2f * Mathf.PerlinNoise(Time.time * 4f, wheelCollider.transform.localPosition.x + wheelCollider.transform.localPosition.z)) * this.m_skidSmoke.minSize;
							float energy = UnityEngine.Random.Range(this.m_skidSmoke.minEnergy, this.m_skidSmoke.maxEnergy);
							float rotation = (!this.m_skidSmoke.rndRotation) ? 0f : (UnityEngine.Random.value * 360f);
							float angularVelocity = this.m_skidSmoke.angularVelocity + UnityEngine.Random.Range(-this.m_skidSmoke.rndAngularVelocity, this.m_skidSmoke.rndAngularVelocity);
							// Energy is the legacy emitter's lifetime, so weaker smoke fades
							// sooner.
							this.m_skidSmoke.Emit(Vector3.Lerp(wheelData.skidSmokePos, smokePos, t) + positionJitter, smokeVelocity + velocityJitter, size, energy * intensity, new Color(1f, 1f, 1f, 1f), rotation, angularVelocity);
						}
					}
					// The time, position and level stored here are the starting point for the next
					// sample's interpolation and ramp.
					wheelData.skidSmokeTime = Time.time;
					wheelData.skidSmokePos = smokePos;
					wheelData.skidSmokeIntensity = smokeIntensity;
				}
			}
		}
		else
		{
			// In the air the mesh follows collider rpm: rpm × 6 is rpm × 360 / 60 degrees per
			// second.
			Graphic.Rotate(wheelCollider.rpm * 6f * Time.deltaTime, 0f, 0f);
			wheelData.lastSkidmark = -1;
			wheelData.skidSmokeTime = Time.time;
			// A fully extended wheel bottom is estimated so smoke resumes from there on landing.
			wheelData.skidSmokePos = Wheel.transform.position - Wheel.transform.up * ((wheelCollider.suspensionDistance + wheelCollider.radius * 0.5f) * Wheel.transform.lossyScale.y) + base.transform.right * wheelData.skidmarkOffset;
			wheelData.skidSmokeIntensity -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Places the wheel mesh on the ground under its collider, or at full suspension droop, then
	/// applies steering, caster and camber.
	/// </summary>
	private void DoWheelPosition(CarWheel Wheel, Transform WheelMesh, float steerAngle, WheelVisualData wheelData, float camber, float caster)
	{
		RaycastHit raycastHit;
		WheelCollider wheelCollider = Wheel.getWheelCollider();
		// The ray reaches suspension travel plus radius, scaled by the wheel's lossy scale.
		if (Physics.Raycast(Wheel.transform.position, -Wheel.transform.up, out raycastHit, (wheelCollider.suspensionDistance + wheelCollider.radius) * Wheel.transform.lossyScale.y))
		{
			// The mesh centre goes one radius above the hit, lowered by wheelGroundedBias, and
			// shifted sideways back onto the pivot.
			WheelMesh.position = raycastHit.point + Wheel.transform.up * (wheelCollider.radius * Wheel.transform.lossyScale.y - this.wheelGroundedBias) + base.transform.right * wheelData.colliderOffset;
		}
		else
		{
			WheelMesh.position = Wheel.transform.position - Wheel.transform.up * (wheelCollider.suspensionDistance * Wheel.transform.lossyScale.y + this.wheelGroundedBias) + base.transform.right * wheelData.colliderOffset;
		}
		// Caster tilts the wheel by caster × steer / 5 degrees, so caster 5 and steer 20 tilt it
		// by −20° before camber is added.
		WheelMesh.localEulerAngles = new Vector3(WheelMesh.localEulerAngles.x, Wheel.transform.localEulerAngles.y + steerAngle, Wheel.transform.localEulerAngles.z - caster * steerAngle / 5f + camber);
	}

	private float RpmToMs(float Rpm, float Radius)
	{
		// π·R·rpm/30 equals 2πR·rpm/60, which is circumference times revolutions per second, in
		// m/s.
		return Mathf.PI * Radius * Rpm / 30f;
	}

	private float MsToRpm(float Ms, float Radius)
	{
		// This is the exact inverse of RpmToMs.
		return 30f * Ms / (Mathf.PI * Radius);
	}

	/// <summary>
	/// Per-wheel state that persists between frames: fixed offsets from Start, plus the skidmark
	/// chain and smoke ramp carried from sample to sample.
	/// </summary>
	private class WheelVisualData
	{
		public float colliderOffset;
		public float skidmarkOffset;
		public Vector3 wheelVelocity = Vector3.zero;
		public Vector3 groundSpeed = Vector3.zero;
		/// <summary>
		/// -1 means no strip is open, which is also what makes the next sample run immediately.
		/// </summary>
		public int lastSkidmark = -1;
		public float skidmarkTime;
		public float skidSmokeIntensity;
		/// <summary>
		/// Captured when the record is built in Start, so the first smoke emission counts ticks
		/// from then.
		/// </summary>
		public float skidSmokeTime = Time.time;
		public Vector3 skidSmokePos = Vector3.zero;
	}
}
