/*
 * Checks player control: walking along the facing and turning by look input, jumps with a coyote
 * window, movement locked during a dialogue, carrying an item with E, and pushing a crate with Q
 * while M drags a linked box. Each test drives frames through Run steps from the Play base and
 * checks positions, animator values and the cursor.
 */
using UnityEngine;
using Xunit;

public class MovementTests : Play
{
    [Fact]
    public void MoveWalksAtSpeedTenAlongTheFacingAndLookTurnsTheTargetWithPitchHeld()
    {
        EnterLevel();
        Run("send Player OnLook 10 0", "send Player OnLook 0 0");
        // A look input of 10 turns the player to yaw 30.
        Assert.Equal(30, Find("Player").transform.eulerAngles.y, 2);
        Run("send Player OnMove 0 1", "wait 1");
        // One second forward covers 10.2 units along yaw 30, so x = 10.2 × sin 30° = 5.1 and z =
        // 10.2 × cos 30°.
        Assert.Equal(10.2f * 0.5f, PlayerAt.x, 2);
        Assert.Equal(10.2f * 0.8660254f, PlayerAt.z, 2);
        Assert.Equal(1, Get<Animator>("Model").GetFloat("Speed"));
        Assert.True(Get<Animator>("Model").GetBool("isGrounded"));
        var target = Find("CameraTarget").transform;
        Run("send Player OnLook 0 -20", "", "send Player OnLook 0 0");
        Assert.Equal(40, target.localEulerAngles.x, 2);
        Run("send Player OnLook 0 20", "", "send Player OnLook 0 0");
        // Looking down reads 340 because the stub's eulerAngles wraps -20 into 0..360.
        Assert.Equal(340, target.localEulerAngles.x, 2);
    }

    [Fact]
    public void AJumpRisesAndLandsAndOneAskedAfterTheCoyoteTimeIsRefused()
    {
        EnterLevel();
        Run("send Player OnJump 1", "wait 0.2");
        Assert.True(PlayerAt.y > 1.5f);
        // A jump asked in the air after the coyote time is refused: the player lands at 0 and
        // stays there.
        Run("send Player OnJump 1", "wait 0.6");
        Assert.Equal(0, PlayerAt.y);
        Run("wait 0.2");
        Assert.Equal(0, PlayerAt.y);
    }

    [Fact]
    public void AJumpAskedInsideTheCoyoteTimeIsKeptForTheLanding()
    {
        EnterLevel();
        Run("send Player OnJump 1", "send Player OnJump 1", "wait 0.7");
        Assert.True(PlayerAt.y > 0.5f);
    }

    [Fact]
    public void ADialogueShowsTheCursorAndStopsMovementUntilItEnds()
    {
        // During the dialogue the move does nothing and the cursor is free. One frame after it
        // ends, the cursor is hidden and locked and the move goes on.
        Run("click 400 300", "send SelectCharacter selectGirl", "wait 1.6", "send Player OnMove 0 1", "wait 0.5");
        Assert.Equal(Vector3.zero, PlayerAt);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(0, Get<Animator>("Model").GetFloat("Speed"));
        EndDialogue();
        Run("");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(PlayerAt.z > 0);
    }

    [Fact]
    public void EBesideTheItemCarriesItAsTheBottleAndEAgainPutsItDownInFront()
    {
        EnterLevel();
        Run("touch Item", "press E", "wait 0.2");
        Assert.Null(Find("Item"));
        Assert.NotNull(Find("Bottle"));
        Run("press E", "wait 0.2");
        Assert.Null(Find("Bottle"));
        // With the player still at the origin, the item is put down at (0, 2, 1).
        Assert.Equal(new Vector3(0, 2, 1), Find("Item").transform.position);
        Run("touch Item", "press E", "leave Item", "wait 0.2");
        Assert.NotNull(Find("Bottle"));
    }

    [Fact]
    public void RunningIntoACrateWithQHeldPushesItAndMCarriesTheLinkedObject()
    {
        EnterLevel();
        var crate = Get<Rigidbody>("Crate");
        // Without Q the bump leaves the crate still. With Q it gets about 2 along z only.
        Run("send Player OnMove 0 1", "bump Crate");
        Assert.Equal(Vector3.zero, crate.velocity);
        Run("hold Q", "bump Crate", "release Q");
        Assert.InRange(crate.velocity.z, 1.9f, 2f);
        Assert.Equal(0, crate.velocity.x + crate.velocity.y);
        Vector3 box = Find("Box").transform.position, player = PlayerAt;
        // Holding M moves the box by the player's z change and leaves its height unchanged.
        Run("hold M", "wait 0.5");
        Assert.Equal(PlayerAt.z - player.z, Find("Box").transform.position.z - box.z, 3);
        Assert.Equal(box.y, Find("Box").transform.position.y);
    }
}
