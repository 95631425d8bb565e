public class CollisionData
{
    public object CollisionInfo;
}
