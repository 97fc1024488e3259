/*
 * Tests for painting the vehicle's texture once paint is bought for 5000. centre indexes row 16,
 * column 32 of the pixel array from Pixels, taking rows as 64 pixels wide. Touches at screen point
 * (640, 432) land on the paintable part. The tests cover decal colour and placement, undo and redo
 * and their depth, and decal size at mip level 2. Touches before buying, or off the part, must
 * change nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J20_PaintTests : GarageTest
{
    const int centre = 16 * 64 + 32;

    void BuyPaint()
    {
        ToGarage();
        Run("click paint", "VehiclePaintMenu.ReleasePaint", "BuyMenu.BuyClicked");
    }

    [Fact]
    public void J20_ATouchPaintsTheDecalInTheChosenColourAndUndoRedoStepThroughIt()
    {
        BuyPaint();
        Assert.Equal(5000, GameManager.Money.money);
        Color32 before = Pixels()[centre], red = new Color32(255, 0, 0, 255);
        Run("VehiclePaintMenu.ChangePaintablePart", "ItemSelectionMenu.Select");
        // These steps choose the colour that the asserts below expect to be red.
        Run("VehiclePaintMenu.ChangeColor", "touch 490 110", "click Colors", "release", "ColorSelectionMenu.Select");
        Run("VehiclePaintMenu.ChangeDecal", "swipe Decals -280", "wait 0.5", "ItemSelectionMenu.Select");
        Run("touch 640 432", "release");
        // The decal leaves the centre pixel unchanged but paints the pixel 5 to its right.
        Assert.Equal(before, Pixels()[centre]);
        Assert.Equal(red, Pixels()[centre + 5]);

        Do("VehiclePaintMenu.Undo");
        Assert.Equal(before, Pixels()[centre + 5]);
        Do("VehiclePaintMenu.Redo");
        Assert.Equal(red, Pixels()[centre + 5]);
    }

    [Fact]
    public void PaintingBeforePaintIsBoughtPaintsNothing()
    {
        ToGarage();
        Color32[] before = Pixels();
        Run("click paint", "touch 640 432", "wait 0.2", "release");
        // With paint not yet bought, a touch on the part changes no pixel.
        Assert.Equal(before, Pixels());
    }

    [Fact]
    public void ATouchOffThePartPaintsNothing()
    {
        BuyPaint();
        Color32[] before = Pixels();
        Run("touch 100 100", "wait 0.2", "release");
        Assert.Equal(before, Pixels());
    }

    [Fact]
    public void UndoGoesBackTenStepsAtMost()
    {
        BuyPaint();
        Do("VehiclePaintMenu.SetIntensity 0.2");
        byte[] blue = new byte[12];
        for (int i = 0; i < 12; i++)
        {
            // blue[i] records the centre's blue value before stroke i.
            blue[i] = Pixels()[centre].b;
            Run("touch 640 432", "release", "wait 0.1");
        }
        for (int i = 0; i < 12; i++)
            Do("VehiclePaintMenu.Undo");
        // Twelve strokes and twelve undos leave the value from before stroke 2, so only ten steps
        // were undone. blue[1] differing from blue[2] shows the extra undos had no effect.
        Assert.Equal(blue[2], Pixels()[centre].b);
        Assert.NotEqual(blue[1], blue[2]);
    }

    [Fact]
    public void ADecalReadAtMipLevel2StampsItsQuarterSize()
    {
        BuyPaint();
        Find<PaintableSprite>().decalsMipToUse = 2;
        Run("VehiclePaintMenu.ChangeDecal", "swipe Decals -280", "wait 0.5", "ItemSelectionMenu.Select");
        Color32[] before = Pixels();
        Run("touch 640 432", "release");
        Color32[] after = Pixels();
        // Exactly eight pixels change when the decal is read at mip level 2.
        Assert.Equal(8, Enumerable.Range(0, after.Length).Count(i => !after[i].Equals(before[i])));
    }
}
