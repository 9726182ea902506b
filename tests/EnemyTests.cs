using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void EnemyControllerRoamsTakesABulletChasesAndStrikes()
    {
        Play.Start("InGame");
        enemyController enemy = Play.Get<enemyController>("enemyController");
        Assert.Equal(Play.Object("Waypoint1").transform.position, enemy.GetComponent<NavMeshAgent>().destination);
        Play.Run("wait 2");
        Assert.Equal(55f, enemy.health);
        Assert.Null(Play.Object("Bullet"));

        Assert.Contains("TxtHealth: 75", Play.WalkTo("enemyController", 2.5f) + Play.Run("wait 1"));

        enemy.TakeDamage(55f);
        Play.Run("wait 0.1");
        Assert.Null(Play.Object("enemyController"));
    }

    [Fact]
    public void EnemyControllerStrikesOnlyInRange()
    {
        Play.Start("InGame");
        GameObject enemy = Play.Object("enemyController");
        enemy.GetComponent<NavMeshAgent>().isStopped = true;
        Text health = Play.Get<Text>("TxtHealth");

        enemy.transform.position = new Vector3(0f, 1f, 4f);
        enemy.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Play.Run("wait 0.02");
        Assert.Equal("100", health.text);

        enemy.transform.position = new Vector3(0f, 1f, 2.5f);
        Play.Run("wait 0.02");
        Assert.Equal("75", health.text);
    }

    [Fact]
    public void EnemyPatrolsInTurnChasesStrikesAndDies()
    {
        Play.Start("InGame");
        Enemy enemy = Play.Get<Enemy>("Enemy");
        string points = "0";
        for (int i = 0; i < 80; i++)
        {
            Play.Run("wait 0.25");
            string point = Play.Field<int>(enemy, "currentPoint").ToString();
            if (!points.EndsWith(point)) points += point;
        }
        Assert.StartsWith("010", points);
        Assert.Equal(30f, enemy.transform.position.x, 2);

        Assert.Contains("TxtHealth: 75", Play.WalkTo("Enemy", 1.5f) + Play.Run("wait 1"));
        Vector3 struck = enemy.transform.position;
        Play.Run("wait 1");
        Assert.Equal(struck, enemy.transform.position);

        enemy.TakeDamage(100f);
        Play.Run("wait 0.1");
        Assert.Null(Play.Object("Enemy"));
    }

    [Fact]
    public void EnemyViewIsBlockedByAnObstacle()
    {
        Play.Start("InGame");
        Enemy enemy = Play.Get<Enemy>("Enemy");
        Play.Run("wait 0.02");
        Assert.True(Play.Field<bool>(enemy, "isViewBlocked"));
        Play.Object("Obstacle").transform.position = new Vector3(15f, 1f, 20f);
        Play.Run("wait 0.02");
        Assert.False(Play.Field<bool>(enemy, "isViewBlocked"));
    }

    [Fact]
    public void MeleeStrikesEnemiesInRangeAndSetsTheAttackAnimation()
    {
        Play.Start("InGame");
        enemyController enemy = Play.Get<enemyController>("enemyController");
        Animator animator = Play.Get<Animator>("Player");
        enemy.transform.position = new Vector3(0f, 1f, 2f);
        Play.Run("hold Mouse0 0.5");
        Assert.Equal(50f, enemy.health);
        Assert.True(animator.GetBool("isAttack"));
        Assert.Contains("oldu bee", Play.Run("wait 0.6"));
        Assert.False(animator.GetBool("isAttack"));
    }
}
