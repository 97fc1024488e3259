/*
 * Tests for roadside characters. Character drives the vehicle 180 units forward in six 30-unit
 * jumps, one second apart, so the scenery places one. Hit gives the character a (6, 2) velocity
 * and a collision of the chosen speed, then runs one frame. A hit of 12 swaps the character for a
 * ragdoll in the same pose and with the same velocity. A hit of 9 leaves it standing.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class J11_CharactersTests : RunTest
{
    // Drives on until the scenery has placed characters.
    CharacterBehavior Character()
    {
        StartRun();
        for (int i = 0; i < 6; i++)
        {
            car.transform.position += new Vector3(30, 0);
            Player.Run(1);
        }
        return Find<CharacterBehavior>();
    }

    static CharacterBehavior Hit(CharacterBehavior man, float speed)
    {
        man.rigidbody.velocity = new Vector2(6, 2);
        man.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(speed, 0) });
        // After this frame, Unity's == reports a replaced character as null.
        Player.Frame();
        return man;
    }

    [Fact]
    public void J11_AHardHitSwapsTheCharacterForARagdollWhoseBrokenJointsBleedAndPay()
    {
        CharacterBehavior man = Character();
        Transform pose = man.transform.Find("Head");
        // The 30-degree head tilt checks that the ragdoll copies rotation as well as position.
        pose.rotation = Quaternion.Euler(0, 0, 30);
        Vector3 at = pose.position;
        Assert.True(Hit(man, 12) == null);
        RagdollController ragdoll = Find<RagdollController>();
        Transform head = ragdoll.transform.Find("Head");
        Assert.Equal(at, head.position);
        Assert.Equal(30, head.rotation.eulerAngles.z, 3);
        Assert.All(ragdoll.GetComponentsInChildren<Rigidbody2D>(), b => Assert.Equal(new Vector2(6, 2), b.velocity));
        Joint2D joint = head.GetComponent<Joint2D>();
        // The head joint must break at a force of 300.
        Assert.Equal(300, joint.breakForce);

        // The break is simulated by sending the message and then destroying the joint. The test
        // then expects two Blood clones, one bone sound, and money up from 10000 to 10020.
        head.SendMessage("OnJointBreak2D", joint);
        Object.Destroy(joint);
        Player.Frame();
        Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "Blood(Clone)"));
        Assert.Single(Sound("bone_break").oneShots);
        Assert.Equal(10020, GameManager.Money.money);

        // The destructor removes the ragdoll but the head survives with no parent, which the last
        // assert checks.
        Host.Active("Scene Objects Destructor").SendMessage("OnTriggerEnter2D", ragdoll.GetComponent<Collider2D>());
        Player.Frame();
        Assert.True(ragdoll == null);
        Assert.True(head != null && head.parent == null);
    }

    [Fact]
    public void ASoftHitLeavesTheCharacterStanding()
    {
        Assert.True(Hit(Character(), 9) != null);
        Assert.Null(Find<RagdollController>());
    }
}
