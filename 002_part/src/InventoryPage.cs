/*
 * Fills a ShopSelector with the shop items that the current points unlock in the selected
 * category, highlights that category's button and pulses the category icons holding items flagged
 * new. It also shows the points with the fish name and how many points the next shop item still
 * needs. The selected category lives in PlayerPrefs, so it persists across runs, and the component
 * reacts to the OpenInventory, HandleButton and UpdateFishName messages.
 */
using UnityEngine;

public class InventoryPage : MonoBehaviour {
    public TextMesh Points;
    public TextMesh NextItemPoints;
    public GUIIconSwitcher NextItemIcon;
    public ShopSelector Selector;
    public FastGUITextureC[] IkonkiKategori;
    public FastGUITextureC[] IkonkiKategoriNewItem;
    public GameObject NextItemFrame;
    /// <summary>
    /// Maps each category button to its eKategorieSelectora value; HandleButton ignores any button
    /// missing from it.
    /// </summary>
    System.Collections.Hashtable ButtonCategory;

    /// <summary>
    /// Original TextMesh texts, captured in Awake before anything overwrites them and reused as
    /// format strings.
    /// </summary>
    string orginal_points;
    string orginal_next_item_points;

    MenuPage menu_page;

    /// <summary>
    /// Defaults to 0. It also indexes IkonkiKategori, so it must stay within that array.
    /// </summary>
    public static int SelectedKategoria {
        get{
            return PlayerPrefs.GetInt("SelectedKategoria",0);
        }
        set{
            PlayerPrefs.SetInt("SelectedKategoria",value);
        }
    }

    void Awake() {
        ButtonCategory = new System.Collections.Hashtable();

        orginal_points = Points.text;
        orginal_next_item_points = NextItemPoints.text;

        ButtonCategory.Add(Buttons.KategoriaKamienie, (int)eKategorieSelectora.Kamienie );
        ButtonCategory.Add(Buttons.KategoriaWraki, (int)eKategorieSelectora.Wraki );
        ButtonCategory.Add(Buttons.KategoriaRosliny, (int)eKategorieSelectora.Rosliny );
        ButtonCategory.Add(Buttons.KategoriaRybie, (int)eKategorieSelectora.Rybie );
        ButtonCategory.Add(Buttons.KategoriaDriftwood, (int)eKategorieSelectora.Driftwood );
        ButtonCategory.Add(Buttons.KategoriaZegary, (int)eKategorieSelectora.Zegary );
        ButtonCategory.Add(Buttons.KategoriaBackdrops, (int)eKategorieSelectora.Backdrop );
    }

    void Start() {
        menu_page = gameObject.GetComponent<MenuPage>();
        UpdateSelector();
        UpdateCategoryButtons();
    }

    void Update() {
        if(menu_page.Aktywne)
            ActiveUpdate();
    }

    /// <summary>
    /// When the NewItem flag is 1, every new-item icon is first reset to 0. Then each category
    /// holding an item whose Item|SaveID| New key is 1 pulses with Sin(4t)/2+0.5, which runs from 0
    /// to 1; types 0 to 6 are checked.
    /// </summary>
    void ActiveUpdate() {
        if(PlayerPrefs.GetInt("NewItem",0)==1){
            for(int i=0;i!=IkonkiKategoriNewItem.Length;i++)
                IkonkiKategoriNewItem[i].UpdateColors( 0 );

            for(int i=0;i!=Shop.instance.Inventory.Length;i++){
                Item_Shop item = Shop.instance.Inventory[i];
                if(PlayerPrefs.GetInt("Item|"+item.SaveID+"| New")==1){
                    for(int t=0;t!=7;t++){
                        if(Shop.instance.isThisType(t,item)){
                            IkonkiKategoriNewItem[t].UpdateColors( Mathf.Sin(Time.time*4)/2+.5f );
                        }
                    }
                }
            }
        } else {
            for(int i=0;i!=IkonkiKategoriNewItem.Length;i++)
                IkonkiKategoriNewItem[i].UpdateColors( 0 );

        }
    }

    /// <summary>
    /// A category button stores the category, rebuilds the list and re-highlights the buttons; any
    /// other button does nothing here.
    /// </summary>
    void HandleButton(Buttons button_id) {
        if( ButtonCategory[button_id]!=null) {
            SelectedKategoria = (int)ButtonCategory[button_id];
            UpdateSelector();
            UpdateCategoryButtons();
        }
    }

    /// <summary>
    /// Dims every category icon to 0.6 and lights the selected one at 1.
    /// </summary>
    void UpdateCategoryButtons() {
        for(int i=0;i!=IkonkiKategori.Length;i++){
            IkonkiKategori[i].UpdateColors( .6f );
        }
        print("sel = "+SelectedKategoria);
        IkonkiKategori[SelectedKategoria].UpdateColors( 1 );
    }

    void UpdateFishName() {
        Points.text = string.Format(orginal_points, PlayerPrefs.GetString("Fish Name","Fish"), SaveGame.Points  );
    }

    /// <summary>
    /// The next-item icon takes the highest matching type among 0 to 6, because the loop does not
    /// stop at the first match. The points still needed are the item's WarunekPojawienia minus the
    /// current points, e.g. 1200 − 950 = 250. In demo mode above 4900 points, the next-item frame
    /// is hidden.
    /// </summary>
    void OpenInventory() {
        UpdateSelector();
        UpdateCategoryButtons();
        int points = SaveGame.Points;
        Points.text = string.Format(orginal_points, PlayerPrefs.GetString("Fish Name","Fish"), points  );
        Item_Shop item = Shop.instance.getNextShopItem();
        if(item){
            NextItemIcon.IconID = 0;

            for(int i=0;i!=7;i++){
                if(Shop.instance.isThisType(i,item)){
                    NextItemIcon.IconID = i;
                }

            }
            int next_points = item.WarunekPojawienia - SaveGame.Points;
            NextItemPoints.text = string.Format(orginal_next_item_points,next_points);
        } else {
            NextItemIcon.gameObject.SetActiveRecursively(false);
            NextItemPoints.text = "Comming Soon";
        }

        if(SaveGame.Points>4900 && PlayerPrefs.GetInt("Demo")==1){
            NextItemFrame.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Slots are numbered densely from 0 in shop order, over the items whose WarunekPojawienia is
    /// at or below the current points and whose type matches the selected category.
    /// </summary>
    void UpdateSelector() {
        Selector.ClearSelector();
        int points = SaveGame.Points;

        for(int i=0, current_inventory_no = 0;i!=Shop.instance.Inventory.Length;i++){
            Item_Shop item = Shop.instance.Inventory[i];
            if(points>=item.WarunekPojawienia && Shop.instance.isThisType(SelectedKategoria, item) ){
                Selector.AddItem(current_inventory_no,item.SaveID,item.Nazwa);
                current_inventory_no++;
            }
        }
    }


}
