using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]

public class EnemyAICharacterControl : MonoBehaviour
{
    public Transform target;                    // target to aim for

    private EnemyAnimationController animationController;
    private EnemyController enemyController;

  

    public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding

    public EnemyMovement m_enemy { get; private set; }     // the character we are controlling


    private void Awake()
    {
        animationController = GetComponent<EnemyAnimationController>();
        enemyController = GetComponent<EnemyController>();
        

    }


    private void Start()
    {
        // get the components on the object we need ( should not be null due to require component so no need to check )
        agent = GetComponentInChildren<NavMeshAgent>();


        // The body is turned by LookAt in FixedUpdate, so the agent must not rotate it; position
        // still follows the agent.
        agent.updateRotation = false;
        agent.updatePosition = true;


        // The target is always the player at start, replacing any value set in the Inspector.
        target = GameManager.Instance.Player.transform;


    }


    private void FixedUpdate()
    {
        if (target != null && !enemyController.isDead)
        {
            transform.LookAt(target);
            agent.SetDestination(target.position);
        }


       
        // The enemy chases while it is farther than stoppingDistance. Inside that distance, or
        // once dead, the agent is stopped and the idle animation plays.
        if (agent.remainingDistance >= agent.stoppingDistance && !enemyController.isDead)
        {
            agent.isStopped = false;
            agent.Move(Vector3.zero);
            animationController.PlayAnimation(EnemyAnimationState.Move);
        }
        else
        {
            agent.isStopped = true;
            animationController.PlayAnimation(EnemyAnimationState.Idle);
        }

    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }


}
