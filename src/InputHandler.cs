/*
 * Turns keyboard and controller input into static flags that other code reads. Update runs once
 * per frame and sets or clears each flag from key, button and axis state, while Left and Right
 * keep lookingLeft and lookingRight opposite. Jump and attack presses also schedule UnJump and
 * UnAttack, which clear the flag 0.1 s later even if the button is still held. Where a flag has
 * several sources, later checks in Update override earlier ones in the same frame.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    /// <summary>
    /// Starts facing right; lookingLeft starts false, so exactly one of the two is true.
    /// </summary>
    public static bool lookingRight = true;

    public static bool leftPressed;

    public static bool rightPressed;

    public static bool upPressed;

    public static bool downPressed;

    public static bool APressed;

    public static bool DPressed;

    public static bool ChargePressed;

    public static bool DashPressed;

    public static bool pistolPressed;

    public static bool QPressed;

    public static bool WPressed;

    public static bool EPressed;

    public static bool lookingLeft;

    public static bool superSpecialTime;

    private void Start()
    {
    }

    private void Update()
    {
        // Both triggers past 0.8 turn superSpecialTime on; it goes off only when both drop below
        // 0.8, so with one trigger above and one below the previous value holds.
        if (Input.GetAxis("LeftTrigger") > 0.8f && Input.GetAxis("RightTrigger") > 0.8f)
        {
            superSpecialTime = true;
        }

        if (Input.GetAxis("LeftTrigger") < 0.8f && Input.GetAxis("RightTrigger") < 0.8f)
        {
            superSpecialTime = false;
        }

        // True only on the frame the Dash button goes down.
        if (Input.GetButtonDown("Dash"))
        {
            DashPressed = true;
        }
        else
        {
            DashPressed = false;
        }

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetAxis("Horizontal") > 0.3)
        {
            Right();
            rightPressed = true;
        }
        // With a centred stick this clears rightPressed every frame but the key's press frame, so a
        // held arrow key alone keeps the flag for just one frame.
        if (Input.GetKeyUp(KeyCode.RightArrow) || (Input.GetAxis("Horizontal") < 0.3 && !Input.GetKeyDown(KeyCode.RightArrow)))
        {
            rightPressed = false;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetAxis("Horizontal") < -0.3)
        {
            Left();
            leftPressed = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow) || (Input.GetAxis("Horizontal") > -0.3 && !Input.GetKeyDown(KeyCode.LeftArrow)))
        {
            leftPressed = false;
        }
        if (Input.GetKeyDown(KeyCode.F) || Input.GetButtonDown("Jump"))
        {
            upPressed = true;

            // Makes upPressed a 0.1 s pulse; after a second press within 0.1 s, the first timer
            // clears the flag because UnJump cancels the pending copy.
            Invoke("UnJump", 0.1f);
        }
        if (Input.GetKeyUp(KeyCode.F) || Input.GetButtonUp("Jump"))
        {
            upPressed = false;

        }
        if (Input.GetKeyDown(KeyCode.A) || Input.GetButtonDown("Attack"))
        {
            APressed = true;


            Invoke("UnAttack", 0.1f);


        }
        if (Input.GetKeyUp(KeyCode.A) || Input.GetButtonUp("Attack"))
        {
            APressed = false;
        }

        // Q, W and E are keyboard only and stay true while the key is held.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            if (!QPressed)
                QPressed = true;
        }
        if (Input.GetKeyUp(KeyCode.Q))
        {
            QPressed = false;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (!WPressed)
                WPressed = true;
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            WPressed = false;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!EPressed)
                EPressed = true;
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            EPressed = false;
        }

        // Releasing D or Link clears DPressed, but the right stick checks below run afterwards and
        // can set it again in the same frame.
        if (Input.GetKeyDown(KeyCode.D) || Input.GetButtonDown("Link"))
        {
            DPressed = true;


        }
        if (Input.GetKeyUp(KeyCode.D) || Input.GetButtonUp("Link"))
        {
            DPressed = false;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            ChargePressed = true;

        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            ChargePressed = false;
        }
        // TriggerL shares ChargePressed with S, so releasing either one clears it even while the
        // other is still held.
        if (Input.GetButtonDown("TriggerL"))
        {
            ChargePressed = true;
        }
        if (Input.GetButtonUp("TriggerL"))
        {
            ChargePressed = false;
        }
        // Any right stick tilt past 0.3 sets DPressed; it is cleared only when both axes read
        // exactly zero and neither D nor Link is held.
        if (Input.GetAxis("RightAnalogX") > 0.3 || Input.GetAxis("RightAnalogX") < -0.3)
        {
            DPressed = true;
        }
        if (Input.GetAxis("RightAnalogY") < -0.3 || Input.GetAxis("RightAnalogY") > 0.3)
        {
            DPressed = true;
        }
        if (Input.GetAxis("RightAnalogY") == 0 && Input.GetAxis("RightAnalogX") == 0 && !Input.GetKey(KeyCode.D) && !Input.GetButton("Link"))
        {
            DPressed = false;
        }
    }

    private void UnJump()
    {
        CancelInvoke("UnJump");
        upPressed = false;
    }

    private void UnAttack()
    {
        CancelInvoke("UnAttack");
        APressed = false;
    }

    private void Left()
    {
        // Flips only when facing the other way, so repeated calls while already facing left change
        // nothing.
        if (lookingRight)
        {
            lookingLeft = true;
            lookingRight = false;
        }
    }

    private void Right()
    {
        if (lookingLeft)
        {
            lookingLeft = false;
            lookingRight = true;
        }
    }
}
