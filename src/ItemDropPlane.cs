/*
 * Flies a cargo plane to a drop point, releases a crate there and flies on until it switches
 * itself off. UsePlane shows a dummy small or large crate under the plane, aims the plane at the
 * drop point and starts it moving. Update moves it at the given speed and calls Drop once it is
 * within 1 unit. Drop hands the real crate to PreLoadedObjects at the dummy's pose, with half the
 * plane's speed as forward velocity. Vector3.zero means no target, so a drop point at the world
 * origin is never flown to.
 */
using UnityEngine;

public class ItemDropPlane : MonoBehaviour
{
    public AudioSource planeSound;

    public GameObject dropBoxSmallDummy;
    public GameObject dropBoxLargeDummy;

    /// <summary>
    /// These IDs are passed unchanged to the crate when it is dropped.
    /// </summary>
    int itemInBoxID;
    int dropItemArrayID;
    int gartetiaItemBoxArrayID;

    Vector3 dropPos = Vector3.zero;
    Vector3 flyAwayPos = Vector3.zero;

    float speed = 20.0f;

    public Transform propeller;

    void Awake()
    {
        dropBoxSmallDummy.SetActive(false);
        dropBoxLargeDummy.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // Spins the propeller 30000 degrees per second about its local z axis, in the negative
        // direction.
        propeller.Rotate(0, 0, -30000.0f * Time.deltaTime);

        // The drop leg takes priority; the fly-away leg runs only after Drop clears dropPos.
        if (dropPos != Vector3.zero)
        {
            transform.position = Vector3.MoveTowards(transform.position, dropPos, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, dropPos) < 1.0f)
            {
                Drop();
            }
        }
        else if (flyAwayPos != Vector3.zero)
        {
            transform.position = Vector3.MoveTowards(transform.position, flyAwayPos, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, flyAwayPos) < 1.0f)
            {
                planeSound.Stop();
                // Deactivates the plane, which UsePlane can reuse.
                gameObject.SetActive(false);
            }
        }

    }

    public void UsePlane(Vector3 planeStartPos, Vector3 _dropPos, int dropBoxSizeID, float _speed, int _itemInBoxID, int _dropItemArrayID, int _gartetiaItemBoxArrayID)
    {
        gartetiaItemBoxArrayID = _gartetiaItemBoxArrayID;
        itemInBoxID = _itemInBoxID;
        dropItemArrayID = _dropItemArrayID;
        // Clears any targets left from a previous flight.
        dropPos = Vector3.zero;
        flyAwayPos = Vector3.zero;

        // 1 shows the small dummy and 2 the large one. Other values show neither, and Drop then
        // releases no crate.
        if (dropBoxSizeID == 1)
            dropBoxSmallDummy.SetActive(true);
        if (dropBoxSizeID == 2)
            dropBoxLargeDummy.SetActive(true);

        dropPos = _dropPos;
        speed = _speed;
        transform.position = planeStartPos;
        // Points forward at the drop point; Drop uses this direction for the crate's velocity and
        // the exit point.
        transform.LookAt(dropPos);
        gameObject.SetActive(true);
        planeSound.Play();
    }

    void Drop()
    {
        // Clearing dropPos first means Drop runs only once and Update switches to the fly-away
        // leg.
        dropPos = Vector3.zero;
        // At a speed of 20 the crate leaves at 10 units per second, and its chute opens after 2 or
        // 3 seconds.
        if (dropBoxSmallDummy.activeSelf)
            PreLoadedObjects.instance.UseItemBoxSmall(dropBoxSmallDummy.transform.position, dropBoxSmallDummy.transform.eulerAngles, transform.forward * speed / 2.0f, Random.Range(2, 4), itemInBoxID, dropItemArrayID, gartetiaItemBoxArrayID);
        if (dropBoxLargeDummy.activeSelf)
            PreLoadedObjects.instance.UseItemBoxLarge(dropBoxLargeDummy.transform.position, dropBoxLargeDummy.transform.eulerAngles, transform.forward * speed / 2.0f, Random.Range(2, 4), itemInBoxID, dropItemArrayID, gartetiaItemBoxArrayID);

        // Hides the dummies now that the real crate has taken their place.
        dropBoxSmallDummy.SetActive(false);
        dropBoxLargeDummy.SetActive(false);

        // The exit point is 700 ahead of the plane, so it flies on from the drop.
        flyAwayPos = transform.position + transform.forward * 700.0f;
    }

}
