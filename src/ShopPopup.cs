/*
 * Fills the shop's gem items with store prices and applies purchase results to them. Start
 * registers for the purchaser's initialized and purchase-completed messages, then requests prices:
 * with the store ready each item gets its matching product, otherwise items show Loading and
 * initialization starts, and the initialized handler fills prices later. A completed purchase is
 * matched to an item by SKU, which clears its busy state, restores its price and, on success,
 * credits the gems. The static Instance points to the most recently enabled popup, and both
 * handlers work on that instance's list.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class ShopPopup : MonoBehaviour
{
    public List<ShopGemItem> gemItemList;
    public static ShopPopup Instance;

    void Start()
    {
        // Observers are added before prices are requested, so an initialization finished by that
        // request is still heard.
        if (NotificationCenter.Instance != null)
        {
            NotificationCenter.Instance.AddObserver(On_Purchaser_Initialized, Message.Purchaser_Initialized);
            NotificationCenter.Instance.AddObserver(On_Purchaser_Purchase_Completed, Message.Purchaser_Purchase_Completed);
        }

        ShopRequestPrice();

    }
	
	void OnEnable ()
    {
        Instance = this;
        // The result message is hidden each time the popup is enabled.
        transform.Find("PopupMessage").gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (NotificationCenter.Instance != null)
        {
            NotificationCenter.Instance.RemoveObserver(On_Purchaser_Initialized);
            NotificationCenter.Instance.RemoveObserver(On_Purchaser_Purchase_Completed);
        }
    }

    void ShopRequestPrice()
    {
        if (Purchaser.Instance.IsInitialized())
        {
            foreach (var item in Purchaser.Instance.allItemList)
            {
                for (int i = 0; i < gemItemList.Count; i++)
                {
                    ShopGemItem shopItem = gemItemList[i];

                    if( shopItem._skuid == item.sku )
                    {
                        shopItem.SetShopGemItem(item);
                        // Only the first item with this SKU is filled.
                        break;
                    }
                }                
            }
        }
        else
        {
            for (int i = 0; i < gemItemList.Count; i++)
            {
                ShopGemItem shopItem = gemItemList[i];
                shopItem.SetShopGemItem(null);
            }

            Purchaser.Instance.InitializePurchasing();
        }

        
    }

    public void BuySuccess(int gem)
    {
        // E.g. gem 100 shows Buy 100 gem success !!! and adds 100 to the stored gems.
        transform.Find("PopupMessage").GetComponent<PopupMessage>().Set("Buy " + gem + " gem success !!!");

        GameData.AddGem(gem);

        if (StatUI.Instance != null)
        {
            StatUI.Instance.UpdateGem();
        }

        if (Init.Instance != null)
        {
            Init.Instance.UpdateGem();
        }
    }

    public void On_Purchaser_Initialized(Notification notification)
    {
        if (Purchaser.Instance.IsInitialized())
        {
            foreach (var item in Purchaser.Instance.allItemList)
            {
                for (int i = 0; i < Instance.gemItemList.Count; i++)
                {
                    ShopGemItem shopItem = Instance.gemItemList[i];
                    // Inactive items are skipped here, and unlike the first request every matching
                    // item gets the product.
                    if(shopItem.gameObject.activeSelf)
                    {
                        if (shopItem._skuid == item.sku)
                        {
                            shopItem.SetShopGemItem(item);
                        }
                    }                    
                }
            }
        }
    }

    public void On_Purchaser_Purchase_Completed(Notification notification)
    {
        string productId = (string)notification.userInfo["productId"];
        string result = (string)notification.userInfo["result"];

        for (int i = 0; i < Instance.gemItemList.Count; i++)
        {
            ShopGemItem item = Instance.gemItemList[i];
         
            if( false == string.IsNullOrEmpty(item._skuid) && item._skuid.Equals(productId) )
            {
                item._purchasing = false;

                // Any result other than SUCCESS only restores the price label.
                if (result.Equals("SUCCESS"))
                {
                    item.UpdateGemItemPrice();

                    Instance.BuySuccess(item._value);
                }
                else
                {
                    item.UpdateGemItemPrice();
                }

                break;
            }            
        }
    }
}
