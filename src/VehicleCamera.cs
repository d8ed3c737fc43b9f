/*
 * Drives a chase camera rig with three layers: the root follows a vehicle target, its first child
 * rolls with phone tilt or steering, and a child Camera shifts sideways and changes field of view.
 * Each Update rolls the pivot first, then DoMode places the rig as a back view, a fixed front
 * view, or a damped follow. The damped follow eases yaw, height, distance and zoom using state
 * carried from frame to frame. A round goes through DoCameraSettings to supply anchors, RoundInit
 * to start an intro from ahead of the car, RoundReady to return to the player's chosen mode, and
 * RoundFinished to swing into a side finish view.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Random lets RoundInit pick the intro side anew each round.
    /// </summary>
    enum IntroSide { Random, Right, Left }
    [SerializeField] IntroSide introSide;
    [SerializeField] float fwdDistance = 15f; // target position ile arasındaki mesafe
    [SerializeField] float introDistance = 10f;
    [SerializeField] float movementSpeed = 1f;
    [SerializeField] float zoomSpeed = 90f;
    [SerializeField] float maxFOV = 95f;
    [SerializeField] float distance = 4f;
    /// <summary>
    /// Bone names that SetAutoTarget looks up under the target when no follow anchor was supplied.
    /// </summary>
    const string driverFrontPos = "DriverFrontPos";
    const string frontViewPos = "FrontViewPos";
    const string backViewPos = "BackViewPos";
    [Space(5f)]
    [SerializeField] bool followVelocity;
    [Space(5f)]
    [SerializeField] CameraSettings settings;

    [SerializeField] bool lookAtFwd;   // aracın etrafından gezinerek baslar ondan sonra takibe girer    
    [SerializeField] bool gameOver;


    /// <summary>
    /// Set by BackCamera, and checked by DoMode before any other mode.
    /// </summary>
    [HideInInspector] public bool isBackCameraActive;
    [SerializeField] VehicleController vehicleController;
    Transform pivotTilt;
    Transform cameraTransform;


    /// <summary>
    /// Yaw in degrees that the follow camera turns toward, taken from the velocity heading or from
    /// the target's facing.
    /// </summary>
    float m_smoothTargetAngle = 0;
    Vector3 targetOffset;
    Vector3 m_localTargetOffset = Vector3.zero;

    float relativeDistance;
    float dist;
    /// <summary>
    /// Kept within -1..1 and added to distance, so the camera pulls back while accelerating and
    /// closes in while reversing.
    /// </summary>
    float distFactor;
    /// <summary>
    /// sVel and fVel are the running velocities SmoothDamp needs for distFactor and field of view,
    /// and must persist between frames.
    /// </summary>
    float sVel;
    /// <summary>
    /// Planar squared speed from the previous frame, compared against the current one to tell
    /// acceleration from slowing.
    /// </summary>
    float lastVel;

    Transform self;
    float orgDistance;
    float orgFOV;
    float height;
    float viewHeightRatio;
    Camera cam; float fVel;
    CamMode mode = CamMode.SmoothFollow;
    CamMode m_prevMode;
    Transform finishPos;
    Vector3 camPosTemp;
    Quaternion camRotTemp;
    Vector3 m_smoothLastPos = Vector3.zero;
    Vector3 m_smoothVelocity = Vector3.zero;
    float orgZoomSpeed;
    PivotVibration pivotVibration;
    Vector3 lookForwardSide;



    /// <summary>
    /// Rolls pivotTilt about its forward axis. With tilt control on, the roll is -45 degrees per
    /// unit of filtered sideways input, so x = 0.5 gives -22.5. Otherwise, above 20 km/h, steering
    /// angle times 0.26 is clamped to ±7, so a 30 degree steer gives 7.8 and then 7.
    /// </summary>
    void TiltCamera()
    {
        if (mode != CamMode.SmoothFollow)
        {
            ResetTiltRotation();
            return;
        }

        // Returns without easing back, so the pivot keeps its last roll while either singleton is
        // missing.
        if (CachedComponents.Instance == null || LevelManager.Instance == null)
            return;

        if (LevelManager.Instance.levelState != LevelState.Started)
        {
            ResetTiltRotation();
            return;
        }

        var _vehicleController = vehicleController;
        // The cached controller wins over the serialized one when both exist.
        if (CachedComponents.Instance != null)
            _vehicleController = CachedComponents.Instance.vehicleController;

        if (GameManager.Instance.options.TiltActive())
        {
            Vector3 filtered = _vehicleController.lowPassValue;
            Quaternion newQuaternion = Quaternion.Euler(0.0f, 0.0f, -filtered.x * 45);
            pivotTilt.localRotation = Quaternion.Lerp(pivotTilt.localRotation, newQuaternion, Time.deltaTime * 2f);
        }
        else
        {
            if (_vehicleController.currentSpeedKMH > 20)
            {
                float lookAngle = 7; // 7 deree

                float steer = _vehicleController.steerAngle * 0.26f;
                steer = Mathf.Clamp(steer, -lookAngle, lookAngle);

                Quaternion newQuaternion = Quaternion.Euler(0.0f, 0.0f, steer);
                pivotTilt.localRotation = Quaternion.Lerp(pivotTilt.localRotation, newQuaternion, Time.deltaTime * 1.2f);
            }
            else
            {
                ResetTiltRotation();
            }
        }
    }

    /// <summary>
    /// Eases toward no roll instead of snapping, so leaving follow mode or slowing down does not
    /// jerk the view.
    /// </summary>
    void ResetTiltRotation()
    {
        pivotTilt.localRotation = Quaternion.Lerp(pivotTilt.localRotation, Quaternion.identity, Time.deltaTime * 1.6f);
    }

    /// <summary>
    /// Expects the pivot as child 0, plus a Camera and a PivotVibration somewhere below. Height and
    /// view ratio start from their rest values so drifting can ease away from them and back.
    /// </summary>
    void Awake()
    {
        self = transform;
        pivotTilt = self.GetChild(0);

        cam = GetComponentInChildren<Camera>();
        cameraTransform = cam.transform;
        pivotVibration = GetComponentInChildren<PivotVibration>();

        orgFOV = cam.fieldOfView;
        orgZoomSpeed = zoomSpeed;
        height = m_height;
        viewHeightRatio = m_viewHeightRatio;

        // ResetCamera returns at once while target is still unset, which is usual here until
        // RoundInit assigns it.
        ResetCamera();

        if (CachedComponents.Instance != null)
            vehicleController = CachedComponents.Instance.vehicleController;
    }

    /// <summary>
    /// Only the anchor changes; the target field follows it on the next RoundInit.
    /// </summary>
    public void SetTarget(Transform _target)
    {
        settings.smoothFollowPos = _target;
    }

    /// <summary>
    /// Replaces the whole settings object. Any anchor left null falls back to the target in
    /// DoFixedCam and DoBackCam.
    /// </summary>
    void SetAutoTarget()
    {
        if (target != null)
        {
            var _driverFrontPos = Custom.SearchHierarchyForBone(target, driverFrontPos, false);
            settings = new CameraSettings();
            settings.smoothFollowPos = _driverFrontPos;
            settings.frontViewPos = Custom.SearchHierarchyForBone(target, frontViewPos, false);
            settings.backViewPos = Custom.SearchHierarchyForBone(target, backViewPos, false);

        }
    }


    /// <summary>
    /// Pressing stores the current pose and releasing puts it back. While pressed, DoMode only
    /// copies the back view, so the follow state resumes where it stopped. A release with no
    /// press before it has no pose to put back and changes nothing.
    /// </summary>
    public void BackCamera(bool isPressed)
    {
        if (isPressed == false && isBackCameraActive == false)
            return;
        isBackCameraActive = isPressed;

        // self is assigned in Awake; before that the flag still changes, but no pose is stored or
        // restored.
        if (self == null) return;

        if (isPressed == false)
        {
            self.position = camPosTemp;
            self.rotation = camRotTemp;
        }
        else
        {
            camPosTemp = self.position;
            camRotTemp = self.rotation;
        }
    }

    public void DoCameraSettings(CameraSettings _settings)
    {
        settings = _settings;

        // Releases any held back view first, so its stored pose is put back before the new anchors
        // are used.
        BackCamera(false);

        gameOver = false;

        // The saved option index is cast straight to a CamMode value.
        if (GameManager.Instance != null)
            SetCamMode((CamMode)GameManager.Instance.options.currentCamInd);
        else
            SetCamMode(CamMode.SmoothFollow);


        // The intro distance eases toward this value while lookAtFwd is on.
        orgDistance = distance;
    }

    /// <summary>
    /// Requires settings.smoothFollowPos to be set, since target is dereferenced below.
    /// </summary>
    public void RoundInit(bool hasIntro = true)
    {
        target = settings.smoothFollowPos;

        SetCamMode(CamMode.SmoothFollow);
        // If the mode differs from the previous one, this pass runs ResetCamera, which clears
        // lookAtFwd and gameOver. That is why both flags are set only at the end of this method.
        DoMode();

        if (introSide == IntroSide.Random)
        {
            // Random.Range with ints excludes the upper bound, so it yields 1 to 9. Five of those
            // nine values choose the right side.
            if (Random.Range(1, 10) >= 5)
                lookForwardSide = target.right;
            else
                lookForwardSide = -target.right;
        }
        else if (introSide == IntroSide.Right)
        {
            lookForwardSide = target.right;
        }
        else
        {
            lookForwardSide = -target.right;
        }

        // Starts the rig fwdDistance ahead of the car, 15 units by default. The intro distance
        // then begins at introDistance and eases toward orgDistance.
        self.position = target.position + target.forward * fwdDistance;
        lookFwdDistance = introDistance;

        lookAtFwd = hasIntro;
        gameOver = false;
    }

    public void RoundReady()
    {
        gameOver = false;
        lookAtFwd = false;
        // Ends the intro and returns to the player's stored mode. SetCamMode does not reset
        // anything until DoMode notices the change.
        SetCamMode((CamMode)GameManager.Instance.options.currentCamInd);
    }

    public void RoundFinished()
    {
        SetCamMode(CamMode.SmoothFollow);
        // Switching to follow mode may run ResetCamera, which clears gameOver, so the flag is set
        // only after this call.
        DoMode();
        lookAtFwd = false;
        gameOver = true;
    }

    /// <summary>
    /// Seeds the smoothing state. The last position starts at the target so the first velocity
    /// sample is not a jump from an old spot. The seed velocity of forward times 2 has a squared
    /// length of 4, above the 1 threshold used in DoSmoothFollow.
    /// </summary>
    void ResetCamera()
    {
        if (target == null)
            return;


        gameOver = false;
        lookAtFwd = false;
        m_smoothLastPos = target.position;
        m_smoothVelocity = target.forward * 2;

        m_smoothTargetAngle = target.eulerAngles.y;


        orgDistance = distance;
    }

    /// <summary>
    /// Listeners receive true only for SmoothFollow. m_prevMode is left alone so the next DoMode
    /// detects the change.
    /// </summary>
    public void SetCamMode(CamMode _mode)
    {
        mode = _mode;

        if (Delegates.OnCameraChanged != null)
            Delegates.OnCameraChanged(mode == CamMode.SmoothFollow);
    }


    /// <summary>
    /// Cycles through the enum in order and treats FronView as the last value, wrapping to
    /// SmoothFollow. Outside the playing state it returns SmoothFollow and leaves the current mode
    /// unchanged.
    /// </summary>
    public CamMode ChangeCamera(bool save = false)
    {
        if (LevelManager.Instance != null && !LevelManager.Instance.isPlayingState)
            return CamMode.SmoothFollow;

        if (mode == CamMode.FronView)
            mode = CamMode.SmoothFollow;
        else
            mode++;


        if (Delegates.OnCameraChanged != null)
            Delegates.OnCameraChanged(mode == CamMode.SmoothFollow);

        if (GameManager.Instance != null)
        {
            // With save the index is persisted through SaveCamera; otherwise only the in-memory
            // option changes.
            if (save)
                GameManager.Instance.SaveCamera((int)mode);
            else
                GameManager.Instance.options.currentCamInd = (int)mode;
        }

        return mode;
    }


    void DoMode()
    {
        if (!enabled)
            return;

        // The back view overrides every mode and skips the mode-change reset, so the follow state
        // is untouched while it is held.
        if (isBackCameraActive)
        {
            DoBackCam();
            return;
        }

        if (mode != m_prevMode)
        {
            ResetCamera();
            m_prevMode = mode;
        }

        switch (mode)
        {
            case CamMode.FronView:
                DoFixedCam(settings.frontViewPos);
                break;

            case CamMode.SmoothFollow:
                DoSmoothFollow();
                break;
            // Any other mode leaves the rig where it is this frame.
            default:
                break;
        }
    }

    void Update()
    {
        // Roll is updated before the rig moves, so both use the same frame's state.
        TiltCamera();
        DoMode();
    }

    /// <summary>
    /// Zeroes the roll and drift offsets that follow mode leaves on the pivot and camera, so the
    /// view sits exactly on the anchor.
    /// </summary>
    void DoFixedCam(Transform _fixedPos)
    {
        pivotVibration.Disable();

        pivotTilt.localPosition = Vector3.zero;
        pivotTilt.localRotation = Quaternion.identity;
        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;

        Transform getPos = _fixedPos != null ? _fixedPos : target;
        if (getPos == null)
            return;

        self.position = getPos.position;
        self.rotation = getPos.rotation;
    }

    /// <summary>
    /// Unlike DoFixedCam, this keeps the pivot and camera local offsets as they were.
    /// </summary>
    void DoBackCam()
    {
        Transform getPos = settings.backViewPos != null ? settings.backViewPos : target;
        if (getPos == null)
            return;

        self.position = getPos.position;
        self.rotation = getPos.rotation;
    }

    /// <summary>
    /// Orbits to a point 4 units ahead, 2.5 right and 1.2 up from the target, the same point the
    /// gameOver branch of DoSmoothFollow uses, but without holding the height.
    /// </summary>
    void DoGameOverCam()
    {
        pivotVibration.Disable();

        Vector3 newPos = target.position + target.forward * 4f + target.right * 2.5f + target.up * 1.2f;
        self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * gameOverSpeed);
        self.LookAt(target.position);
    }

    /// <summary>
    /// Working damping that drift, intro and finish push around; m_rotationDamping is the value it
    /// eases back to.
    /// </summary>
    float rotationDamping = 4f;
    [SerializeField] float m_rotationDamping = 4f;
    [SerializeField] float velocityDamping = 5f;

    [Space(5f)]
    [SerializeField] float heightDamping = 10f;
    [SerializeField] float m_height = 1.5f;
    [SerializeField] float driftViewHeightRatio = 0.35f;
    [SerializeField] float m_viewHeightRatio = 0.5f;
    [Space(10f)]
    [SerializeField] float lookAtFwdSpeed = 3f;

    [SerializeField] float gameOverSpeed = 3f;

    Vector3 newPos;
    float currentHeight;
    float lookFwdDistance = 0f;

    /// <summary>
    /// driftTime holds the last time a drift was seen, startDriftTime accumulates time within a
    /// drift, and xDir holds the steering side captured when the drift began.
    /// </summary>
    float driftTime = 0f;
    bool handbrake = false;
    float startDriftTime = 0;

    float xDir = 0f;

    /// <summary>
    /// Runs once per frame in follow mode. It updates the drift look, applies the intro or finish
    /// framing, and derives the target's planar velocity. It then turns the yaw toward a heading,
    /// eases height, and sets distance and field of view from acceleration and direction. Finally
    /// it places the rig behind the target and aims it slightly above.
    /// </summary>
    void DoSmoothFollow()
    {
        if (vehicleController == null)
            return;

        if (settings.smoothFollowPos == null)
            SetAutoTarget();

        if (target == null)
            return;

        pivotVibration.Enable();

        var isDrifting = vehicleController.isDrifting;
        // LevelManager's drift flag overrides the controller's own one when a level is loaded.
        if (LevelManager.Instance != null)
            isDrifting = LevelManager.Instance.isDrifting;

        if (vehicleController.isReversing == false && isDrifting)
        {
            // The steering side is read only on the first drift frame, so the sideways camera
            // shift stays on one side for the whole drift.
            if (startDriftTime == 0)
                xDir = Mathf.Sign(vehicleController.steering);

            startDriftTime += Time.deltaTime;
            if (startDriftTime > 0f)
            {
                handbrake = true;
                driftTime = Time.time;
            }
        }
        else if (driftTime + 0.3f < Time.time)
        {
            startDriftTime = 0f;
            handbrake = false;

        }

        if (handbrake)
        {
            rotationDamping = Mathf.Lerp(rotationDamping, 2.5f, Time.deltaTime * 15f);
            // SmoothDamp's smooth time here is deltaTime times zoomSpeed, so at 60 fps with
            // zoomSpeed 90 it is about 1.5 s.
            cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, 65f, ref fVel, Time.deltaTime * zoomSpeed);
            height = Mathf.Lerp(height, 1.4f, Time.deltaTime * 5f);
            viewHeightRatio = Mathf.Lerp(viewHeightRatio, driftViewHeightRatio, Time.deltaTime * 2f);
            // Shifts the camera 0.3 units toward the captured steering side while drifting.
            cameraTransform.localPosition = Vector3.Lerp(cam.transform.localPosition, new Vector3(xDir * 0.3f, 0, 0), Time.deltaTime * 3f);
        }
        else
        {
            cameraTransform.localPosition = Vector3.Lerp(cam.transform.localPosition, Vector3.zero, Time.deltaTime * 1f);
            rotationDamping = Mathf.Lerp(rotationDamping, m_rotationDamping, Time.deltaTime * 1f);
            height = Mathf.Lerp(height, m_height, Time.deltaTime * 2f);
            viewHeightRatio = Mathf.Lerp(viewHeightRatio, m_viewHeightRatio, Time.deltaTime * 1f);
        }


        if (target == null)
            return;

        // LAUNCH FWD CAM
        if (lookAtFwd)
        {
            rotationDamping = 0;
            // Intro: eases toward a point 5 units ahead of the car, offset slightly opposite to
            // the chosen side.
            newPos = target.position + target.forward * 5 - lookForwardSide * 0.2f;
            self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * lookAtFwdSpeed);

            var _pos = self.position;
            // currentHeight still holds last frame's eased height here, since it is recomputed
            // only further down.
            _pos.y = currentHeight;
            self.position = _pos;

            self.LookAt(target.position);
        }

        else if (gameOver)
        {
            rotationDamping = 0;
            newPos = target.position + target.forward * 4f + target.right * 2.5f + target.up * 1.2f;
            self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * gameOverSpeed);

            var _pos = self.position;
            _pos.y = currentHeight;
            self.position = _pos;

            self.LookAt(target.position);
        }

        else
        {
            rotationDamping = Mathf.Lerp(rotationDamping, m_rotationDamping, Time.deltaTime * 0.5f);
        }


        // Planar velocity taken from the position change per frame: moving 0.5 units in 0.02 s
        // gives 25 units/s, with a squared length of 625.
        var cp = (target.position + targetOffset - m_smoothLastPos) / Time.deltaTime;
        m_smoothLastPos = target.position + targetOffset;

        cp.y = 0;
        // Below a speed of 1 unit/s the heading is kept, so yaw does not swing around while nearly
        // stopped.
        if (cp.sqrMagnitude > 1)
        {
            m_smoothVelocity = Vector3.Lerp(m_smoothVelocity, cp, velocityDamping * Time.deltaTime);
            // Atan2(x, z) gives yaw from +Z, so a velocity of (1, 0, 1) maps to 45 degrees.
            m_smoothTargetAngle = Mathf.Atan2(m_smoothVelocity.x, m_smoothVelocity.z) * Mathf.Rad2Deg;
        }

        // Sign of the velocity along the camera's own forward axis: positive when the target moves
        // away from the camera, negative when it comes toward it.
        float positive = Mathf.Sign(self.InverseTransformDirection(cp).z);

        if (!followVelocity)
        {
            m_smoothTargetAngle = target.eulerAngles.y;
        }

        var wantedHeight = target.position.y + targetOffset.y + height;
        var currentAngle = self.eulerAngles.y;
        currentHeight = self.position.y;

        // LerpAngle takes the short way across the 0/360 wrap.
        currentAngle = Mathf.LerpAngle(currentAngle, m_smoothTargetAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);


        var currentRotation = Quaternion.Euler(0, currentAngle, 0);

        newPos = target.position + targetOffset;

        cp.y = 0;
        float magnitude = cp.sqrMagnitude;

        bool isVelocityRelevant = magnitude > 1f;

        if (isVelocityRelevant)
        {
            if (positive > 0)
            {
                // Only growing speed widens the view to maxFOV and pushes distance out. Steady or
                // falling speed eases back to the original field of view.
                if (magnitude > lastVel)
                {
                    distFactor = Mathf.SmoothDamp(distFactor, 1f, ref sVel, Time.deltaTime * 13f);
                    cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, maxFOV, ref fVel, Time.deltaTime * zoomSpeed);
                }
                else
                    cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
            }

            else if (positive < 0)
            {
                distFactor = Mathf.SmoothDamp(distFactor, -1f, ref sVel, Time.deltaTime * 13f);
                cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
            }
            else
                distFactor = Mathf.SmoothDamp(distFactor, 0f, ref sVel, Time.deltaTime * 13f);
        }
        else
        {
            distFactor = Mathf.SmoothDamp(distFactor, 0f, ref sVel, Time.deltaTime * 13f);
            cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
        }

        lastVel = magnitude;


        distFactor = Mathf.Clamp(distFactor, -1f, 1f);

        dist = distance + distFactor;
        // With distance 4 the result stays within 3.8 to 4.4, so distFactor 1 gives 5, clamped to
        // 4.4, and -1 gives 3, clamped to 3.8.
        dist = Mathf.Clamp(dist, distance * 0.95f, distance * 1.1f);
        relativeDistance = Mathf.Lerp(relativeDistance, dist, Time.deltaTime * movementSpeed);

        // During the intro the eased intro distance replaces the speed-based one, closing from
        // introDistance toward orgDistance.
        if (lookAtFwd)
        {
            lookFwdDistance = Mathf.Lerp(lookFwdDistance, orgDistance, Time.deltaTime * 0.6f);
            relativeDistance = lookFwdDistance;
        }

        // Places the rig behind the target along the eased yaw, not along the target's own facing.
        newPos -= currentRotation * Vector3.forward * relativeDistance;


        self.position = newPos;

        var _newPos = self.position;
        // Height is applied separately so that it follows its own damping instead of the yaw and
        // distance easing.
        _newPos.y = currentHeight;
        self.position = _newPos;
        // Aims above the target by height times viewHeightRatio: 1.5 × 0.5 = 0.75 normally,
        // dropping toward 1.4 × 0.35 = 0.49 while drifting.
        self.LookAt(target.position + targetOffset + Vector3.up * height * viewHeightRatio);
    }
}
