/*
 * Moves the player car and handles what it hits. OnEnable resets the car's position and publishes
 * it to PlayerInfo, and Start caches the camera offset, the audio sources and the HUD. Each
 * physics step, holding the left mouse button drives the car with engine sound, and the camera
 * eases after it. Hitting a BarrierRun collider ends the run and opens the game-over panel;
 * entering a sendPoint trigger animates that object away and adds random gold.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerCtrl : MonoBehaviour
{
    Material mMaterial;

    private bool mIsMove = true;

    private float mPlayerSpeed = 5f;

    private float mMouseX;
    private float mMouseY;
    private bool mIsClick;
    private bool startPosFlag = true;

    private Camera mCamera;
    private float mDistanceZ;
    private float mDistanceX;

    private Vector3 startFingerPos;
    private Vector3 nowFingerPos;

    private float xMoveDistance;
    private float yMoveDistance;


    GameMenuPanel mGameMenuPanel;

    private int mAddGold;

    private AudioSource mAudioGetSendPointSource;

    private AudioSource mEngineAudio;

    private bool mIsPlayEngineAudio ;

    GameObject box_img;

    Tweener tween;
    private void OnEnable()
    {

        transform.position = new Vector3(0, 0.01f, 0);

        PlayerInfo.GetInstance().Player = this.gameObject;

        PlayerInfo.GetInstance().PlayerPos = transform.position;

    }

    private void Start()
    {
        mCamera = Camera.main;
        // The offsets are measured once here, so the camera keeps the car's starting x and z
        // distance.
        mDistanceZ = this.transform.position.z - mCamera.transform.position.z;
        mDistanceX = this.transform.position.x - mCamera.transform.position.x;

        PlayerInfo.GetInstance().CameraPos = mCamera.transform.position;


        mAudioGetSendPointSource = GameObject.Find("SceneManager").GetComponent<AudioSource>();
        mEngineAudio = GameObject.Find("Map").GetComponent<AudioSource>();

        mGameMenuPanel = GameObject.Find("Canvas").transform.Find("GameMenuPanel").GetComponent<GameMenuPanel>();

        box_img = mGameMenuPanel.transform.Find("box_img").gameObject;
    }

    public void InitPlayer(Player player)
    {
        Material mat = this.gameObject.GetComponent<MeshRenderer>().material;
        mMaterial = Instantiate<Material>(mat);
        mMaterial.color = Color.red;
        this.gameObject.GetComponent<MeshRenderer>().material = mMaterial;



    }

    void FixedUpdate()
    {
        PlayerMove();

    }


    private void PlayerMove()
    {



        // The mIsPlayEngineAudio flag starts the engine sound once per press and stops it on
        // release, rather than restarting it every step.
        if (Input.GetMouseButton(0) && mMouseX == 0)
        {
            if (!mIsPlayEngineAudio)
            {
                mIsPlayEngineAudio = true;
                mEngineAudio.Play();
            }

           
            // Moves along the car's negative local up axis at 5 units per second, since the step
            // is scaled by fixedDeltaTime.
            transform.Translate(-transform.up * Time.fixedDeltaTime * mPlayerSpeed, Space.World);
        }

        if (!Input.GetMouseButton(0) && mIsPlayEngineAudio)
        {
            mEngineAudio.Stop();
            mIsPlayEngineAudio = false;
        }

        CameraMove();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }

    private void CameraMove()
    {
        Vector3 camPos = mCamera.transform.position;

        // The camera moves at most 4.5 units per second, 0.5 slower than the car, so it lags while
        // the car drives and catches up once the car stops; its y stays fixed.
        mCamera.transform.position = Vector3.MoveTowards(mCamera.transform.position, new Vector3(transform.position.x - mDistanceX, camPos.y, transform.position.z - mDistanceZ), (mPlayerSpeed - 0.5f) * Time.fixedDeltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag.Equals("BarrierRun"))
        {

            mEngineAudio.Stop();

            // Deactivating the car stops its FixedUpdate and further collision callbacks.
            this.gameObject.SetActive(false);
            mGameMenuPanel.gameObject.SetActive(false);

            GameObject mGameOverPanel = GameObject.Find("Canvas").transform.Find("GameOverPanel").gameObject;

            mGameOverPanel.SetActive(true);
            mGameOverPanel.GetComponent<AudioSource>().Play();

            mGameOverPanel.GetComponent<GameOverPanel>().InitPanel();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("sendPoint"))
        {

            mAudioGetSendPointSource.Play();

            // A new shake starts only when none is running, so quick pickups don't stack scale
            // tweens on the box icon.
            if(tween == null || !tween.IsPlaying()){
                 tween =  box_img.transform.DOShakeScale(1,1,10,90);
            }

            // The send point rises 0.3 and slides 2 back along z over one second, then is
            // deactivated rather than destroyed.
            Vector3 pos = other.transform.position;

            Vector3 pos2 = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
            Vector3 pos3 = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z - 2);
            other.transform.DOPath(new Vector3[] { pos, pos2, pos3 }, 1).OnComplete(()=>
            {
                other.gameObject.SetActive(false);
            });


            // Int Range excludes 101, so each pickup gives 10 to 100 gold and one send point.
            mAddGold  =  Random.Range(10,101);

            RefreshUIInfo(mAddGold,1);
        }
    }


    void RefreshUIInfo(int gold, int sendPoint)
    {
        // The HUD total and the gold saved in PlayerPrefs are both updated only when the HUD was
        // found.
        if (mGameMenuPanel != null)
        {
            mGameMenuPanel.RefreshInfo(gold,sendPoint);

            PlayerInfoManager.GetInstance().AddPlayerGold(gold);
        }


    }




}
