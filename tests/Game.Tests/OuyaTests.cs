/*
 * Checks the unlock flow and controller input in the OUYA scene. The unlock is kept in the
 * GameUnlocked pref, and receipts are held in the static OuyaSDK.Receipts list, which is cleared
 * in finally so later tests see it empty.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OuyaTests
    {
        [Fact]
        public void WithTheUnpaidStoreTheReceiptCheckResetsTheSavedUnlock()
        {
            // Seeds the unlock pref with 7; with no receipt, after 3.5 s the pref is 0, while
            // GameUnlocked() still returns true.
            using var play = new Play("OUYA", before: p => PlayerPrefs.SetInt("GameUnlocked", 7));
            play.Do("wait 3.5");
            Assert.Equal(0, PlayerPrefs.GetInt("GameUnlocked"));
            Assert.True(OuyaGetInfo.GameUnlocked());
        }

        [Fact]
        public void AReceiptForTheProductUnlocksTheGame()
        {
            // A receipt whose identifier is the product id must set the pref to 7 within two
            // frames.
            OuyaSDK.Receipts.Add(new OuyaSDK.Receipt { identifier = OuyaGetInfo.productId });
            try
            {
                using var play = new Play("OUYA");
                play.Do("frames 2");
                Assert.Equal(7, PlayerPrefs.GetInt("GameUnlocked"));
            }
            finally { OuyaSDK.Receipts.Clear(); }
        }

        [Fact]
        public void OuyaInputReadsAHeldButton()
        {
            using var play = new Play("OUYA");
            // A Player1 press reads as button O held for player one only; a "U2" press then gives
            // a down event for U on player two.
            play.Do("frames 2", "press Player1", "frames 1");
            Assert.True(OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.one));
            Assert.False(OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.two));
            play.Do("press U2", "frames 1");
            Assert.True(OuyaInput.GetButtonDown(OuyaButton.U, OuyaPlayer.two));
            Assert.Empty(Engine.Errors);
        }
    }
}
