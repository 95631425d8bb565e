/// <summary>
/// Enemy states; EnemyAnimationController plays the Animator state of the same name.
/// </summary>
public enum EnemyAnimationState { Idle, Move, Dead }
