/*
 * Handles touch aiming and firing for the bubble waiting under GameManager's bubbleMaker.
 * Pointer-down and drag positions above a V-shaped line through the launcher turn the aim guide
 * toward the touch. They also place a second guide where the aim line crosses x = ±2.8 and store
 * the launcher-to-touch screen vector in tempVec and its length in hippo. On release, the bubble
 * gets physics components and a fixed-strength force toward the release point, or along the stored
 * aim if the release falls below the line. It is then moved under GameManager.bubbles and a new
 * bubble is spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;




public class ThrowBall : MonoBehaviour , IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// Screen-space vector from the launcher to the last valid aim point; OnPointerUp uses it,
    /// divided by hippo, when the release is below the aiming line.
    /// </summary>
    public Vector2 tempVec;
    public float hippo;
    public bool clicked;

    /// <summary>
    /// Debounce flag: set on an accepted release and cleared 0.4 s later by LateClickStop, so
    /// another release within that window is ignored.
    /// </summary>
    public bool clickstop;

    public Transform pointer2;
    public Transform pointerParent;

    public Canvas cs;
    public Camera renderCamera;

    /// <summary>
    /// Degrees subtracted from (yoffsetR, left) or added to (yoffset, right) the second guide's
    /// rotation; Start replaces both on screens narrower than half their height.
    /// </summary>
    public float yoffsetR = 3.5f;
    public float yoffset = 3.5f;
    // Use this for initialization
    void Start () {

        float width = Screen.width;
        float height = Screen.height;

        // Width over height, e.g. 1080 by 2400 gives 0.45, which takes the narrow-screen offsets.
        float ratio = width / height;
        if (ratio < 0.5f)
        {
            yoffset = -2.1f;
            yoffsetR = -2.2f;
        }
    }
    IEnumerator LateClickStop()
    {

        yield return new WaitForSeconds(0.4f);

        clickstop = false;
    }
  

    /// <summary>
    /// Fires the loaded bubble on release; the guides are hidden first, even for releases the
    /// debounce swallows.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {



        Vector2 bu = Camera.main.WorldToScreenPoint(new Vector2(GameManager.instance.bubbleMaker.position.x, GameManager.instance.bubbleMaker.position.y));

        // A release counts as aimed only above the line y = bu.y + 0.4·|dx|: with the launcher at
        // (540, 300), a release at (790, 450) gives deger 250, ilkdeger 100 and alttakideger 400,
        // so it is above.
        float deger = Mathf.Abs(eventData.position.x - bu.x);
        float ilkdeger = (deger * 150f) / 375f;
        float alttakideger = bu.y + ilkdeger;

        pointerParent.gameObject.SetActive(false);

        pointer2.gameObject.SetActive(false);

        if (!clickstop)
        {
            clickstop = true;
            StartCoroutine(LateClickStop());
        }
        else
        {
            return;
        }


        if (eventData.position.y > alttakideger)
        {
            if(GameManager.instance.bubbleMaker.childCount > 0)
            {

                 // The first child of bubbleMaker is the loaded bubble, and it receives its
                 // physics components here.
                 Transform firedBubble = GameManager.instance.bubbleMaker.GetChild(0);

                 firedBubble.gameObject.AddComponent<Rigidbody2D>();
                 firedBubble.gameObject.AddComponent<CircleCollider2D>();
                 // The child gets a kinematic trigger collider of radius 0.7, wider than the
                 // bubble's own 0.353 collider, plus a Gravitygravity component.
                 firedBubble.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
                 firedBubble.GetChild(0).gameObject.AddComponent<CircleCollider2D>();
                 firedBubble.GetChild(0).gameObject.AddComponent<Gravitygravity>();

                 firedBubble.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                 firedBubble.GetChild(0).GetComponent<CircleCollider2D>().radius = 0.7f;
                 firedBubble.GetChild(0).GetComponent<CircleCollider2D>().isTrigger = true;

                 firedBubble.GetComponent<CircleCollider2D>().radius = 0.353f;
                 // No drag, no gravity, continuous collision detection and frozen rotation leave
                 // only the force below and collisions to steer the bubble.
                 firedBubble.GetComponent<Rigidbody2D>().sharedMaterial = GameManager.instance.kayma;
                 firedBubble.GetComponent<Rigidbody2D>().drag = 0f;
                 firedBubble.GetComponent<Rigidbody2D>().gravityScale = 0f;
                 firedBubble.GetComponent<Rigidbody2D>().angularDrag = 0.01f;
                 firedBubble.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
                 firedBubble.GetComponent<Rigidbody2D>().constraints =  RigidbodyConstraints2D.FreezeRotation;

                 firedBubble.GetComponent<Bubble>().firstThrow = true;
                 firedBubble.GetComponent<Bubble>().firstHit = true;
                 StartCoroutine(firedBubble.GetComponent<Bubble>().DeActivateBubble());




                 float speed = 400f;


                 // AddForce acts only on a Dynamic body, so this must come before the force.
                 firedBubble.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;





                 // bu becomes launcher minus release point and toplamda its length, so the force
                 // is 400 in size in any direction: launcher (540, 300) and release (840, 700)
                 // give bu (-300, -400), toplamda 500 and force (240, 320).
                 bu = -eventData.position + bu;


                 float toplamda = Mathf.Sqrt(bu.x * bu.x + bu.y * bu.y);
                 firedBubble.GetComponent<Rigidbody2D>().AddForce(new Vector2(-bu.x, -bu.y) * speed / toplamda, ForceMode2D.Force);



                 // Moving the bubble under GameManager.bubbles takes it out of bubbleMaker before
                 // SpawnBubble runs.
                 firedBubble.SetParent(GameManager.instance.bubbles);




                 GameManager.instance.SpawnBubble();
            }

        }


        else
        {
            // Below the line, the bubble fires along the last aim stored by OnPointerDown or
            // OnDrag, which is never cleared between throws; a zero tempVec means no aim yet, so
            // nothing fires.
            if (tempVec != Vector2.zero && GameManager.instance.bubbleMaker.childCount > 0)
            {
                Transform firedBubble = GameManager.instance.bubbleMaker.GetChild(0);

                firedBubble.gameObject.AddComponent<Rigidbody2D>();
                firedBubble.gameObject.AddComponent<CircleCollider2D>();
                firedBubble.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
                firedBubble.GetChild(0).gameObject.AddComponent<CircleCollider2D>();
                firedBubble.GetChild(0).gameObject.AddComponent<Gravitygravity>();

                firedBubble.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                firedBubble.GetChild(0).GetComponent<CircleCollider2D>().radius = 0.7f;
                firedBubble.GetChild(0).GetComponent<CircleCollider2D>().isTrigger = true;

                firedBubble.GetComponent<CircleCollider2D>().radius = 0.353f;
                firedBubble.GetComponent<Rigidbody2D>().sharedMaterial = GameManager.instance.kayma;
                firedBubble.GetComponent<Rigidbody2D>().drag = 0f;
                firedBubble.GetComponent<Rigidbody2D>().gravityScale = 0f;
                firedBubble.GetComponent<Rigidbody2D>().angularDrag = 0.01f;
                firedBubble.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
                firedBubble.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;

                firedBubble.GetComponent<Bubble>().firstThrow = true;
                firedBubble.GetComponent<Bubble>().firstHit = true;
                StartCoroutine(firedBubble.GetComponent<Bubble>().DeActivateBubble());



                float speed = 400f;


                firedBubble.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

                firedBubble.GetComponent<Rigidbody2D>().AddForce(tempVec*speed/hippo, ForceMode2D.Force);




                firedBubble.SetParent(GameManager.instance.bubbles);
                GameManager.instance.SpawnBubble();
            }
          

            
           
        }
    }

    /// <summary>
    /// When a bubble is loaded, shows the aim guide; for touches above the line it also points the
    /// guide at the touch and records tempVec and hippo, while lower touches leave the rotation and
    /// the stored aim unchanged.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {



        if (GameManager.instance.bubbleMaker.childCount > 0)
        {
            Vector2 bu = Camera.main.WorldToScreenPoint(new Vector2(GameManager.instance.bubbleMaker.position.x, GameManager.instance.bubbleMaker.position.y));


            float deger = Mathf.Abs(eventData.position.x - bu.x);
            float ilkdeger = (deger * 150f) / 375f;
            float alttakideger = bu.y + ilkdeger;


            pointerParent.gameObject.SetActive(true);

            if (eventData.position.y > alttakideger)
            {
                Vector3 touchPoint = renderCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));


                // Turning pointerParent's up vector toward the touch makes eulerAngles.z the
                // counterclockwise angle from straight up: 45 aims up-left, 315 up-right.
                pointerParent.rotation = Quaternion.LookRotation(Vector3.forward, touchPoint - pointerParent.position);

                // The second guide shows only for z between 30 and 90 (left) or between 270 and
                // 330 (right); aims nearer vertical hide it.
                if (pointerParent.eulerAngles.z < 90f)
                {
                    if (pointerParent.eulerAngles.z > 30f)
                    {
                        print("sola click");
                        pointer2.gameObject.SetActive(true);
                        // y = 2.8·cot(z) − 3.85 is where a line through (0, −3.85) at this angle
                        // crosses x = −2.8; for z = 45, rateCos is 3.96 and y = 2.8 − 3.85 =
                        // −1.05.
                        float cos = Mathf.Cos(Mathf.Deg2Rad * (90f - pointerParent.eulerAngles.z));
                        float rateCos = 2.8f / cos;
                        pointer2.position = new Vector2(-2.8f, rateCos * Mathf.Sin(Mathf.Deg2Rad * (90f - pointerParent.eulerAngles.z)) - 3.85f);
                        pointer2.eulerAngles = new Vector3(0, 0, 0 - pointerParent.eulerAngles.z - yoffsetR);

                    }
                    else
                    {
                        pointer2.gameObject.SetActive(false);
                    }

                }


                else if (pointerParent.eulerAngles.z < 330F)
                {
                    if (pointerParent.eulerAngles.z > 270f)
                    {
                        print("sağa click");
                        pointer2.gameObject.SetActive(true);
                        // Mirror of the left case: 90 + z is 90 − (360 − z) modulo 360, so z = 315
                        // places the guide at (2.8, −1.05).
                        float cos = Mathf.Cos(Mathf.Deg2Rad * (90f + pointerParent.eulerAngles.z));
                        float rateCos = 2.8f / cos;
                        pointer2.position = new Vector2(2.8f, rateCos * Mathf.Sin(Mathf.Deg2Rad * (90f + pointerParent.eulerAngles.z)) - 3.85f);
                        pointer2.eulerAngles = new Vector3(0, 0, 0 - pointerParent.eulerAngles.z + yoffset);
                    }
                    else
                    {
                        pointer2.gameObject.SetActive(false);
                    }

                }
                else
                {
                    pointer2.gameObject.SetActive(false);
                }


                bu = -eventData.position + bu;


                float toplamda = Mathf.Sqrt(bu.x * bu.x + bu.y * bu.y);

               




                // tempVec points from the launcher to the touch in screen pixels; hippo is
                // non-zero because an accepted touch lies strictly above the launcher.
                tempVec= new Vector2(-bu.x, -bu.y);
                hippo = toplamda;
            }


        }

       







       


           
    }



 
    /// <summary>
    /// Repeats the OnPointerDown aiming on every drag move so the stored aim follows the finger;
    /// pointerParent is shown even while the finger is below the line.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (GameManager.instance.bubbleMaker.childCount > 0)
        {
            Vector2 bu = Camera.main.WorldToScreenPoint(new Vector2(GameManager.instance.bubbleMaker.position.x, GameManager.instance.bubbleMaker.position.y));

            pointerParent.gameObject.SetActive(true);

            float deger = Mathf.Abs(eventData.position.x - bu.x);
            float ilkdeger = (deger * 150f) / 375f;
            float alttakideger = bu.y + ilkdeger;


            if (eventData.position.y > alttakideger)
            {

                Vector3 touchPoint = renderCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));


                pointerParent.rotation = Quaternion.LookRotation(Vector3.forward, touchPoint - pointerParent.position);
                if (pointerParent.eulerAngles.z < 90f)
                {
                    if (pointerParent.eulerAngles.z > 30f)
                    {
                        print("sola drag");
                        pointer2.gameObject.SetActive(true);
                        float cos = Mathf.Cos(Mathf.Deg2Rad * (90f - pointerParent.eulerAngles.z));
                        float rateCos = 2.8f / cos;
                        pointer2.position = new Vector2(-2.8f, rateCos * Mathf.Sin(Mathf.Deg2Rad * (90f - pointerParent.eulerAngles.z)) - 3.85f);
                        pointer2.eulerAngles = new Vector3(0, 0, 0 - pointerParent.eulerAngles.z - yoffsetR);

                    }
                    else
                    {
                        pointer2.gameObject.SetActive(false);
                    }

                }


                else if (pointerParent.eulerAngles.z < 330F)
                {
                    if (pointerParent.eulerAngles.z > 270f)
                    {
                        print("sağa drag");
                        pointer2.gameObject.SetActive(true);
                        float cos = Mathf.Cos(Mathf.Deg2Rad * (90f + pointerParent.eulerAngles.z));
                        float rateCos = 2.8f / cos;
                        pointer2.position = new Vector2(2.8f, rateCos * Mathf.Sin(Mathf.Deg2Rad * (90f + pointerParent.eulerAngles.z)) - 3.85f);
                        pointer2.eulerAngles = new Vector3(0, 0, 0 - pointerParent.eulerAngles.z + yoffset);
                    }
                    else
                    {
                        pointer2.gameObject.SetActive(false);
                    }

                }
                else
                {
                    pointer2.gameObject.SetActive(false);
                }

                bu = -eventData.position + bu;


                float toplamda = Mathf.Sqrt(bu.x * bu.x + bu.y * bu.y);

               


                tempVec = new Vector2(-bu.x, -bu.y);
                hippo = toplamda;
            }



        }

    }
    /// <summary>
    /// Empty; the implemented drag interfaces require this member, and aiming is done in OnDrag.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {



    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }
}
