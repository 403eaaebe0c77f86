/*
 * Shows one gem pack's amount and store price and starts its purchase when clicked, blocking
 * further clicks until the purchase result clears the busy flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopGemItem : MonoBehaviour
{
    public UnityEngine.UI.Text _valueText;
    public UnityEngine.UI.Text _costText;
    public string _skuid;
    public int _value;
    public string _price;
    bool _iapLoaded;

    public bool _purchasing;

    // Use this for initialization
    void Start ()
    {
        _purchasing = false;

		// N0 adds group separators and no decimals, e.g. 1200 shows as 1,200 under an English
		// culture.
		_valueText.text = string.Format("{0:N0}", _value);
 	}

    public void SetShopGemItem(IAPItem item)
    {
        if (item != null)
        {
            _iapLoaded = true;
            _costText.text = item.price;
            _price = item.price;
        }
        else
        {
            // Null means store data is not ready, so clicks are ignored and the label reads
            // Loading.
            _iapLoaded = false;
            _costText.text = "Loading";
            _price = "0";
        }
    }

    public void UpdateGemItemPrice()
    {
        // Puts the cached price back after the Processing label.
        _costText.text = _price;
    }

    public void On_ShopGemItemButtonClicked()
    {
        Debug.Log("On_ShopGemItemButtonClicked : " + _skuid);

        if (_purchasing) return;

        if (_iapLoaded)
        {
            _purchasing = true;
            _costText.text = "Processing";
            Purchaser.Instance.BuyProductID(_skuid);
        }
    }
    
}
