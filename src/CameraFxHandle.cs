/*
 * Drives an orthographic camera rig that frames two player transforms each frame. SetP stores the
 * targets, map limits and camera references and turns following on. After that, Update calls
 * Begin, which picks a zoom, computes a centre kept inside the map and eases the rig toward it.
 * ShowP1 and ShowP2 make the camera frame one player only, ResetShow restores two-player framing,
 * and the shake calls forward to a child CameraShake.
 */
using UnityEngine;

public class CameraFxHandle : SingletonMono<CameraFxHandle>
{
    private Camera _myCamera;
    private CameraShake _cameraShake;
    private Transform _cameraAnchor;
    private Transform _PointP1;
    private Transform _PointP2;
    private bool _followTarget = false;
    /// <summary>
    /// Horizontal distance limit for the close zoom; _rightBound is derived from it.
    /// </summary>
    private float _upBound = 180f;
    private float _rightBound;
    private float _targetCameraYPosition;
    private MapInfo _MapInfo;
    private Vector3 _nextCameraTargetPos;
    private float _targetCameraSize;
    private bool _isP1DeadFirst = false;
    private bool _isP2DeadFirst = false;

    public CameraFxHandle()
	{
    }
    //在这里朝向一个目标进行动画
    public void SetP(Transform p1_,Transform p2_)
    {
        // The map limits used by Begin's clamps come from the MapInfo on the first object carrying
        // this tag.
        _MapInfo = GameObject.FindGameObjectWithTag(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("94,254,26,250,208,201,239,8,100,63,37,32,52,30,96,102,178,254,19,81,183,78,3,161,135,149,162,1,172,63,167,14,92,95,4,113,3,74,91,101,82,72,212,156,241,131,181,212,8,35,235,19,4,204,113,45,227,84,18,154,12,194,214,127,188,233,135,218,76,180,118,34,228,233,228,147,23,78,153,10,29,103,18,3,191,164,67,28,108,94,126,206,178,28,69,165,77,231,87,129,15,45,239,71,119,97,57,232,249,167,157,28,75,233,193,95,87,51,86,167,44,28,107,13,251,120,145,208", true)).GetComponent<MapInfo>();
        _cameraAnchor = transform;
        _nextCameraTargetPos = transform.position;
        _targetCameraSize = 130f;
        _myCamera = Camera.main;
        _cameraShake=GetComponentInChildren(typeof(CameraShake)) as CameraShake;
        // Scales the limit by screen aspect; at 1920x1080 this gives 180 * 1080 / 1920 = 101.25,
        // which Begin uses as the vertical distance limit.
        _rightBound = _upBound * Screen.height / Screen.width;
        _PointP1 = p1_;
        _PointP2 = p2_;
        _isP2DeadFirst = false;
        _isP1DeadFirst = false;
        // Begin runs only after this, since it needs every reference set above.
        _followTarget = true;
    }
    public void ResetShow()
    {
        _isP2DeadFirst = false;
        _isP1DeadFirst = false;
    }
    private void Begin()
    {
        Vector3 posA = _PointP1.position;
        Vector3 posB = _PointP2.position;

        // When one player is flagged, both positions collapse onto the other, so the camera frames
        // a single point.
        if (_isP2DeadFirst)
        {
            posB = posA;
        }
        else if(_isP1DeadFirst)
        {
            posA = posB;
        }

        float deltaY = Mathf.Abs(posA.y - posB.y);
        float deltaX = Mathf.Abs(posA.x - posB.x);

        // Zooms out when the players are too far apart on either axis; for example, a 200 unit
        // horizontal gap exceeds 180 and selects 175.
        if (deltaY > _rightBound || deltaX > _upBound)
        {
            _targetCameraSize = 175f;
        }
        else
        {
            _targetCameraSize = 130f;
        }


        float viewHeight = _myCamera.orthographicSize*2;
        float viewWidth = viewHeight * Screen.width / Screen.height;

        Vector3 pos = (posA + posB)/2;
        // If P2 lies beyond half the current view from the rig, the centre is anchored to P1
        // instead. It is offset toward P2 by half the view less a 5 unit margin so P1 stays in
        // frame; the vertical test below does the same with a 20 unit margin.
        if (Mathf.Abs(posB.x- _cameraAnchor.position.x) >viewWidth / 2)
        {
            if (posA.x > posB.x)
            {
                pos.x = posA.x - viewWidth / 2 + 5;
            }
            else
            {
                pos.x = posA.x + viewWidth / 2 - 5;
            }
            
        }

        if (Mathf.Abs(posB.y - _cameraAnchor.position.y) > viewHeight / 2)
        {
            if (posA.y > posB.y)
            {
                pos.y = posA.y - viewHeight / 2 + 20;
            }
            else
            {
                pos.y = posA.y + viewHeight / 2 - 20;
            }
            
        }

        // Clamps keep the view edges within the map limits widened by these margins; the top and
        // right checks run last, so they win when the view is larger than the map.
        float bottom = pos.y - viewHeight / 2 - (_MapInfo.ground - 60);
        if (bottom < 0)
            pos.y -= bottom;

        float top = pos.y + viewHeight / 2 - (_MapInfo.sky + 20);
        if (top > 0)
            pos.y -= top;

        float left = pos.x - viewWidth / 2 - (_MapInfo.left - 20);
        if (left < 0)
            pos.x -= left;

        float right = pos.x + viewWidth / 2 - (_MapInfo.right + 20);
        if (right > 0)
            pos.x -= right;

        // Fixed depth in front of the scene.
        pos.z = -30;
        
        _nextCameraTargetPos = pos;

        // Zoom eases at rate 7 per second, while position moves at most 10 units per frame
        // whatever the frame rate, so fast targets can outrun the rig.
        _myCamera.orthographicSize = Mathf.Lerp( _myCamera.orthographicSize, _targetCameraSize, Time.deltaTime * 7);
        _cameraAnchor.position = Vector3.MoveTowards(_cameraAnchor.position, _nextCameraTargetPos, 10);
    }
    void Update()
    {
        //カメラが静的なターゲットに設定されたら、それに従います！
        if (_followTarget)
        {
            Begin();
        }
    }
    public void ShakeShort()
    {
        _cameraShake.ShakeShort();
    }
    /// <summary>
    /// Frames P1 only, because Begin treats P2 as gone.
    /// </summary>
    public void ShowP1()
    {
        _isP2DeadFirst = true;
        _isP1DeadFirst = false;
    }
    public void ShakeNormal()
    {
        _cameraShake.Shake();
    }
    /// <summary>
    /// Mirror of ShowP1; frames P2 only.
    /// </summary>
    public void ShowP2()
    {
        _isP2DeadFirst = false;
        _isP1DeadFirst = true;
    }
}
