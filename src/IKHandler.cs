using UnityEngine;

/// <summary>
/// Hand IK of the player: both hands reach for the aim point while standing, and let go while
/// running or jumping. playerController writes both flags every physics step.
/// </summary>
public class IKHandler : MonoBehaviour
{
    public bool m_runFlag;
    public bool m_jumpFlag;

    private Animator m_animator;
    private playerController m_playerController;

    void Start()
    {
        m_animator = GetComponent<Animator>();
        m_playerController = GetComponent<playerController>();
    }

    void OnAnimatorIK(int layerIndex)
    {
        float weight = (m_runFlag || m_jumpFlag) ? 0f : 1f;
        m_animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
        m_animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
        m_animator.SetIKPosition(AvatarIKGoal.RightHand, m_playerController.lookPos);
        m_animator.SetIKPosition(AvatarIKGoal.LeftHand, m_playerController.lookPos);
    }
}
