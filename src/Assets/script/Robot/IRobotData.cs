namespace Robot
{
    public interface IRobotData
    {
        EnemyModel GetModel();

        void Dead();
    }
}
