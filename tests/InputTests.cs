/*
 * Drives the slot's paytable through taps and raw mouse input. Its pages turn with the next and
 * back buttons, and the slot's own buttons are off while it is open. A press counts only when it
 * is released over the button it started on.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class InputTests : HostTest
    {
        [Fact]
        public void TappingThePaytableButtonsPagesThePaytable()
        {
            OpenSlot();
            Host.Tap("PaysButton");
            Host.Wait(1f);
            Assert.NotNull(Active("PaytablePage1"));
            // The first page has no back button. It appears once the next button has turned to
            // page 2.
            Assert.Null(Active("BackButton"));

            Host.Tap("NextButton");
            Host.Wait(0.5f);
            Assert.Null(Active("PaytablePage1"));
            Assert.NotNull(Active("PaytablePage2"));
            Assert.NotNull(Active("BackButton"));

            Host.Tap("BackButton");
            Host.Wait(0.5f);
            Assert.NotNull(Active("PaytablePage1"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WhileThePaytableIsOpenTheSlotButtonsAreOffAndItsCloseButtonBringsThemBack()
        {
            OpenSlot();
            Host.Tap("PaysButton");
            Host.Wait(1f);
            Assert.Contains("text MultipliersREEL_JACKPOT: 1000 / 229 / 69 / 19", Host.Show());
            // With the spin button's collider off, a tap on it starts no spin. After the paytable
            // closes, the same tap does.
            Assert.False(Active("SpinButton").GetComponent<BoxCollider2D>().enabled);
            Host.Tap("SpinButton");
            Assert.False(SpinButton.ISSpinning);

            Host.Tap("ClosePaytableButton");
            Host.Wait(1f);
            Assert.Null(Active("Paytable"));
            Host.Tap("SpinButton");
            Assert.True(SpinButton.ISSpinning);
            Host.Wait(10f);
        }

        [Fact]
        public void AReleaseAwayFromThePressedButtonDoesNotPressIt()
        {
            OpenSlot();
            Host.Tap("PaysButton");
            Host.Wait(1f);
            Camera camera = Camera.main;
            // The press starts over the next button, converted from world to screen space by the
            // main camera. The release comes at the world origin's screen point, so the page must
            // not turn.
            Input.mousePosition = camera.WorldToScreenPoint(Active("NextButton").transform.position);
            Input.SetMouseButton(0, true);
            // The tenth of a second lets frames pass with the button held before the pointer moves
            // away.
            Host.Wait(0.1f);
            Input.mousePosition = camera.WorldToScreenPoint(Vector3.zero);
            Input.SetMouseButton(0, false);
            Host.Wait(0.5f);

            Assert.NotNull(Active("PaytablePage1"));
            Assert.Null(Active("PaytablePage2"));
        }
    }
}
