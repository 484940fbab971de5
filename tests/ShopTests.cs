/*
 * Checks the in-app shop. OpenShop starts the game and opens the shop panel. A test then either
 * leaves purchases unpaid or marks one product ID paid before tapping its button, and reads
 * credits, bombs, first aids, the unlock flag and the alerts shown.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The billing stand-in answers unpaid; a test marks one purchase paid to see what the game grants.
    /// </summary>
    public class ShopTests : HostTest
    {
        void OpenShop()
        {
            Start();
            Host.Wait(2f);
            Host.Tap("ShoppingButtonMainMenu");
            Host.Wait(1f);
        }

        [Fact]
        public void AnUnpaidPurchaseGrantsNothingAndClosingTheShopBringsTheMenuBack()
        {
            OpenShop();
            PersistentData data = GameDataManager.persData;
            Assert.Contains("text PurchaseButton5Price: $2.99", Host.Show());
            // While the shop is open, the menu buttons' colliders are off.
            Assert.False(Active("Level1Button").GetComponent<BoxCollider2D>().enabled);

            Host.Tap("PurchaseButton1");
            Host.Tap("PurchaseButton4");
            Host.Wait(1f);
            // Unpaid taps leave the starting 10000 credit and the slot locked, and raise no alert.
            Assert.Equal(10000, data.TotalCredit);
            Assert.True(data.LockedScene2);
            Assert.Null(Active("ModalAlertPanel"));

            Host.Tap("ClosePurchasesButton");
            Host.Wait(1f);
            Assert.Null(Active("InAppPurchasePanel"));
            Assert.True(Active("Level1Button").GetComponent<BoxCollider2D>().enabled);
        }

        [Theory]
        [InlineData(0, 1000, 0, 0)]
        [InlineData(1, 0, 5, 0)]
        [InlineData(2, 0, 0, 5)]
        public void APaidProductIsGranted(int product, int coins, int bombs, int hearts)
        {
            OpenShop();
            PersistentData data = GameDataManager.persData;
            // Only the next purchase of that product ID is marked paid. Button numbers are one
            // above the product index.
            StandInStore.MarkNextPurchasePaid(Purchaser.Instance.KProductIDConsumable[product]);
            Host.Tap("PurchaseButton" + (product + 1));
            Host.Wait(1f);
            Assert.Contains("text ModalAlertTitle: Purchase Successful", Host.Show());
            Host.Tap("ModalAlertCloseButton");
            Host.Tap("ClosePurchasesButton");
            Host.Wait(2f);

            // Each InlineData row gives what its product adds to the starting 10000 credit, 3
            // bombs and 3 first aids. For example, product 1 adds 5 bombs, so 8 bombs are shown.
            Assert.Equal(10000 + coins, data.TotalCredit);
            Assert.Equal(3 + bombs, data.NrOfBomsbs);
            Assert.Equal(3 + hearts, data.NrOfFirstAids);
            Assert.Contains("text TotalBombs: " + (3 + bombs), Host.Show());
        }

        [Fact]
        public void APaidUnlockFromTheQuickOfferOpensTheSlotForGood()
        {
            Start();
            Host.Wait(2f);
            Host.Tap("Level2Button");
            Host.Wait(1f);
            // The first non-consumable product is bought from the quick offer that opens on
            // tapping the locked second slot.
            StandInStore.MarkNextPurchasePaid(Purchaser.Instance.KProductIDNonConsumable[0]);
            Host.Tap("FastPurchaseLevel2Button");
            Host.Wait(1f);
            Assert.False(GameDataManager.persData.LockedScene2);
            Assert.Null(Active("FastInAppPurchasePanel"));
            Assert.Contains("Vacation House Slot!", Host.Show());
            Host.Tap("ModalAlertCloseButton");
            Host.Wait(1f);

            // After the restart, the second slot still opens, so the unlock was saved.
            Host.Quit();
            Start();
            Host.Wait(2f);
            Host.Tap("Level2Button");
            Host.Wait(2f);
            Assert.Equal("Sandy_beach_travel_2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
