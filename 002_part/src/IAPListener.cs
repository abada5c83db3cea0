/*
 * Takes the store's answers to BuyIAP: buys the product kept under "Buy IAP" when the store lists it,
 * records a bought one under the key that IAPPage, PanelPage and ThemesPage read, and hides the wait view.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPListener : MonoBehaviour {
    IAPPage iap_page;

    void Start() {
        iap_page = gameObject.GetComponent<IAPPage>();
        StoreKitManager.instance.productListReceived += productListReceived;
        StoreKitManager.instance.purchaseSuccessful += purchaseSuccessful;
        StoreKitManager.instance.purchaseFailed += purchaseFailed;
    }

    void productListReceived(List<StoreKitProduct> products) {
        string buy = PlayerPrefs.GetString("Buy IAP");
        foreach(StoreKitProduct product in products){
            if(product.productIdentifier==buy){
                StoreKitBinding.purchaseProduct(buy,1);
                return;
            }
        }
    }

    void purchaseSuccessful(string productIdentifier) {
        string[] identifiers = Platform.Instance.iPad ? iap_page.IAPProductIdentifiersHD : iap_page.IAPProductIdentifiers;
        int i = System.Array.IndexOf(identifiers, productIdentifier);
        if(i==6)
            PlayerPrefs.SetInt("IAP Pack01",1);
        else if(i>=0)
            PlayerPrefs.SetInt("IAP Item_"+i,1);
        EtceteraBinding.hideActivityView();
    }

    void purchaseFailed(string error) {
        EtceteraBinding.hideActivityView();
    }
}
