using UnityEngine;


/// <summary>
/// Floating notice that rises to a slot set by its object name, waits, then reports back; it
/// destroys itself only when named "0".
/// </summary>
public class SuspensionMove : MonoBehaviour {
    private event SuspensionMoveDelegate SuspensionMoveEvent;

    int MaxY = 250;
    int Speed = 220;
    int WaitTime = 2;
    float WaitST;

    void Start() {

    }

    // 注册回调函数
    public void Init(SuspensionMoveDelegate callback) {
        SuspensionMoveEvent = callback;
    }

    float GetDestinationY() {
        // The object name must parse as an integer, or this throws. Name 1 stops at 250, name 2 at
        // 200, and name 0 at 300.
        return MaxY - 50 * (int.Parse(name) - 1);
    }

    void Move() {
        if (transform.localPosition.y < GetDestinationY()) {
            transform.localPosition = new Vector3(0, transform.localPosition.y + Speed * Time.deltaTime);
        }
        else {
            // WaitST 0 means waiting has not started; the first frame at the target records the
            // start time.
            if (WaitST == 0) {
                WaitST = Time.time;
            }

            if (Time.time - WaitST > WaitTime) {
                // Only a notice whose target is at or above MaxY (names 0 and 1) ever fires the
                // callback. It fires once after the wait: the callback renames name 1 to 0, so the
                // notice is destroyed in the same frame.
                if (transform.localPosition.y >= MaxY) {
                    if (SuspensionMoveEvent != null) {
                        SuspensionMoveEvent();
                    }

                    if (transform.name == "0") {
                        Destroy(gameObject);
                    }
                }
            }
        }
    }

    void Update() {
        Move();
    }
}
