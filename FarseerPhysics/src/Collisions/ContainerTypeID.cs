namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>
    /// The container (pool) a geom belongs to. Pools are built with enemyTID, tower and BULLET, and
    /// collision handlers switch on ENEMY, PLACEMENT, BULLET, TOWERPROJ and GROUND, so enemyTID and
    /// tower name the same containers as ENEMY and TOWERPROJ. The values are also used as collision
    /// groups: ENEMY is non-zero and differs from the towers' groups.
    /// </summary>
    public enum ContainerTypeID
    {
        BULLET = 0,
        ENEMY = 1,
        PLACEMENT = 2,
        TOWERPROJ = 3,
        GROUND = 4,
        PLAYER = 5,
        enemyTID = ENEMY,
        tower = TOWERPROJ
    }
}
