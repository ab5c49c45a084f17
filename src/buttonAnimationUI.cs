/*
 * Mirrors on-screen control presses onto the button Animators each frame by setting the bool
 * buttonDown on the pressed one and clearing it on the other two. CnControls buttons are checked
 * in the order Jump, moveRight, moveLeft, so at most one reads as pressed, and with none held all
 * three are cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonAnimationUI : MonoBehaviour {

    public Animator m_jumpButton;
    public Animator m_moveRight,m_moveLeft;
    public Sprite m_pistolImage, m_rifleImage, m_axeImage;
    public Image m_playerWeaponImage;

    playerController m_playerController;

    public Image m_testSlideTexture;
    public GameObject m_joystick;
    public GameObject m_previousWeapon, m_nextWeapon, m_sliderWeapon, m_continueBlock;

    void Start() {
        m_playerController = FindObjectOfType<playerController>();
    }


    void Update() {

        if (m_playerController == null) {
            // The player controller is looked up again every frame while it is missing, so a
            // controller that appears after Start is still found.
            m_playerController = FindObjectOfType<playerController>();
        }

        if (CnControls.CnInputManager.GetButton("Jump")) {

            m_jumpButton.SetBool("buttonDown" ,true);
            m_moveRight.SetBool("buttonDown", false);
            m_moveLeft.SetBool("buttonDown", false);

        } else if (CnControls.CnInputManager.GetButton("moveRight")) {
            m_moveRight.SetBool("buttonDown", true);
            m_jumpButton.SetBool("buttonDown", false);
            m_moveLeft.SetBool("buttonDown", false);

        } else if (CnControls.CnInputManager.GetButton("moveLeft")) {
            m_moveLeft.SetBool("buttonDown", true);
            m_moveRight.SetBool("buttonDown", false);
            m_jumpButton.SetBool("buttonDown", false);

        } else {
            m_jumpButton.SetBool("buttonDown", false);
            m_moveRight.SetBool("buttonDown", false);
            m_moveLeft.SetBool("buttonDown", false);
        }
    }

}
