/*
 * Lists the in-app purchases that PlayerPrefs does not mark as bought in an IAPSelector and keeps
 * the buy button's price label in step with the selection. On BuyIAP it starts a StoreKit product
 * request for the whole catalogue and stores the chosen product identifier under Buy IAP.
 * items_list maps selector slots to catalogue indexes, which index IAPIcons, IAPPrices and both
 * identifier arrays.
 */
using UnityEngine;
using System.Collections.Generic;
public class IAPPage : MonoBehaviour {
    public GameObject BuyButton;
    public TextMesh BuyButtonText;
    public IAPSelector Selector;

    public Texture2D[] IAPIcons;

    public string[] IAPProductIdentifiers;
    public string[] IAPProductIdentifiersHD;
    public string[] IAPPrices;

    /// <summary>
    /// Slot-to-catalogue map rebuilt by OpenIAP; slot n shows catalogue item items_list[n].
    /// </summary>
    List<int> items_list;

    MenuPage menu_page;

    void Start() {
        items_list = new List<int>();
        menu_page = gameObject.GetComponent<MenuPage>();
    }

    void Update() {
        if(menu_page.Aktywne)
            ActiveUpdate();
    }

    /// <summary>
    /// While the selector is dragged, the buy button is hidden. It is shown and relabelled only
    /// once, on the first frame after the drag, with the price of the slot the selector has snapped
    /// to.
    /// </summary>
    void ActiveUpdate() {
        if(Selector.isGrabbed()){
            BuyButton.SetActiveRecursively( false );
        } else {
            if(BuyButton.active==false){
                BuyButton.SetActiveRecursively( true );
                BuyButtonText.text = "Buy $"+IAPPrices[ items_list[ Selector.GetSelectedItem() ] ];
            }
        }
    }

    /// <summary>
    /// Slots are numbered densely in catalogue order 0 to 5, then 7, 8 and finally 6, which is
    /// gated by the IAP Pack01 key; bought items are skipped. For example, if items 1 and 3 are
    /// owned, items_list is [0,2,4,5,7,8,6] and slot 1 shows catalogue item 2.
    /// </summary>
    void OpenIAP(){
        Selector.ClearSelector();

        items_list.Clear();
        int slot_no = 0;

        if(PlayerPrefs.GetInt("IAP Item_0",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[0] );
            items_list.Add(0);
        }

        if(PlayerPrefs.GetInt("IAP Item_1",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[1] );
            items_list.Add(1);
        }

        if(PlayerPrefs.GetInt("IAP Item_2",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[2] );
            items_list.Add(2);
        }

        if(PlayerPrefs.GetInt("IAP Item_3",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[3] );
            items_list.Add(3);
        }

        if(PlayerPrefs.GetInt("IAP Item_4",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[4] );
            items_list.Add(4);
        }

        if(PlayerPrefs.GetInt("IAP Item_5",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[5] );
            items_list.Add(5);
        }

        if(PlayerPrefs.GetInt("IAP Item_7",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[7] );
            items_list.Add(7);
        }

        if(PlayerPrefs.GetInt("IAP Item_8",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[8] );
            items_list.Add(8);
        }


        if(PlayerPrefs.GetInt("IAP Pack01",0)==0){
            Selector.AddItem(slot_no++, IAPIcons[6] );
            items_list.Add(6);
        }
        BuyButtonText.text = "Buy $"+IAPPrices[ items_list[ Selector.GetSelectedItem() ] ];
        
    }

    /// <summary>
    /// The product request carries every identifier of the device's list joined by commas, so three
    /// identifiers a, b, c give "a,b,c". Only the selected identifier is remembered under Buy IAP,
    /// and iPads use the HD list.
    /// </summary>
    void HandleIAP(Buttons button_id){
        int select = Selector.GetSelectedItem();
        if(button_id==Buttons.BuyIAP && items_list[select]>=0){
            EtceteraBinding.showBezelActivityViewWithLabel("Please Wait...");
            string r = string.Empty;
            if(Platform.Instance.iPad){
                for(int i=0;i!=IAPProductIdentifiersHD.Length;i++){
                    r = r+IAPProductIdentifiersHD[i];
                    if(i<(IAPProductIdentifiersHD.Length-1))
                        r = r + ",";
                }
                PlayerPrefs.SetString("Buy IAP",IAPProductIdentifiersHD[items_list[select]]);
            } else {
                for(int i=0;i!=IAPProductIdentifiers.Length;i++){
                    r = r+IAPProductIdentifiers[i];
                    if(i<(IAPProductIdentifiers.Length-1))
                        r = r + ",";
                }
                PlayerPrefs.SetString("Buy IAP",IAPProductIdentifiers[items_list[select]]);
            }
            StoreKitBinding.requestProductData( r );
        }
    }

    void CloseIAP(){
        Selector.Close();
    }

}
