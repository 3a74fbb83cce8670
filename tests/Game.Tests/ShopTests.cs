/*
 * Builds a shop scene in code with a player bag, a generated stock of two item prefabs, two shop
 * buttons and a description display, then buys by clicking the buttons. Stock is rolled on a visit
 * after the consumer has run. Player money and bag items are saved in PlayerPrefs, and a host
 * restart reloads them. The fields set before Load decide bag room and starter items, and the
 * scene builder fills shop, consumer and info for the tests to read.
 */
using Buttons2D;
using ItemsInventory;
using UnityEngine;
using Xunit;

/// <summary>Job 30: the item shop, its generated stock, buying with saved money and items, consumables.</summary>
public class ShopTests : HostTest
{
    // The game's consumable items are content, not in the sources: this one is used up at once.
    class Potion : ConsumeItem
    {
        /// <summary>
        /// Returning true marks the item used up, which is what lets the consumer take it out of
        /// the bag.
        /// </summary>
        public override bool Consume() { return true; }
    }

    readonly Sprite potionInfo = new Sprite("potionInfo", 64, 64), potionIcon = new Sprite("potionIcon", 32, 32);
    readonly Sprite slotSprite = new Sprite("slot", 96, 96), soldSprite = new Sprite("sold", 96, 96);
    readonly ShopItem potion, bomb;
    /// <summary>
    /// Bag room and starter items are read when the scene is built, so tests set them before Load.
    /// </summary>
    int room = 1;
    bool starterItems;
    GeneratedItemShop shop;
    ItemConsumer consumer;
    SpriteRenderer info;

    public ShopTests()
    {
        // The items are made under Host.Prefabs, as prefabs that the scene's persistence, bag and
        // shop refer to.
        using (Host.Prefabs())
        {
            potion = new GameObject("Potion").AddComponent<Potion>();
            ItemDescription_Sprite description = potion.gameObject.AddComponent<ItemDescription_Sprite>();
            description.descriptionSprite = potionInfo;
            potion.itemDescription = description;
            potion.icon = potionIcon;
            bomb = new GameObject("Bomb").AddComponent<ShopItem>();
        }
        AddScene();
    }

    void AddScene()
    {
        Host.AddScene("shop", () =>
        {
            new GameObject("Camera").AddComponent<Camera>();
            new GameObject("Buttons").AddComponent<Button2DManager>();
            // Lists both prefabs for the saved inventories, which the restart check relies on.
            new GameObject("Saves").AddComponent<InventoryPersistence_Prefs>().itemPrefabs.AddRange(new InventoryItem[] { potion, bomb });
            GameObject player = new GameObject("Player");
            Inventory bag = player.AddComponent<Inventory>();
            bag.persistenceIdentifier = "player";
            bag.maxItemSlots = room;
            bag.removeZeroCount = true;
            if (starterItems)
            {
                bag.items.Add(new Inventory.ItemSlot { item = potion, count = 1 });
                bag.items.Add(new Inventory.ItemSlot { item = bomb, count = 1 });
            }
            player.AddComponent<PlayerData>().playerInventory = bag;
            player.AddComponent<PlayerPersistence_Prefs>();

            GameObject counter = new GameObject("Shop");
            Inventory stock = counter.AddComponent<Inventory>();
            stock.persistenceIdentifier = "shop";
            // Empty slots are allowed, so a sold-out item leaves its slot in place and stock
            // indices stay the same across a restart.
            stock.instancedItems = stock.allowEmptySlots = stock.removeZeroCount = true;
            shop = counter.AddComponent<GeneratedItemShop>();
            shop.shopInventory = stock;
            // Two or three rolls over two entries, each with chance 1; the tests expect each entry
            // stocked once, the potion at 5 and the bomb at 6.
            shop.minGenerate = 2;
            shop.maxGenerate = 3;
            shop.generateItems.Add(new GeneratedItemShop.GenerateItem { item = potion, chance = 1, minPrice = 5, maxPrice = 6 });
            shop.generateItems.Add(new GeneratedItemShop.GenerateItem { item = bomb, chance = 1, minPrice = 6, maxPrice = 7 });
            info = new GameObject("Info").AddComponent<SpriteRenderer>();
            ItemDescriptionShow_Sprite show = info.gameObject.AddComponent<ItemDescriptionShow_Sprite>();
            show.descriptionRenderer = info;
            shop.descriptionShow = show;
            SpriteTextData font = new GameObject("Font").AddComponent<SpriteTextData>();
            font.lineDatas = new SpriteTextData.LineData[0];
            for (int i = 0; i < 2; i++)
            {
                GameObject button = new GameObject("Slot" + i);
                // Buttons sit at x = -1.5 and 1.5, the positions Point turns into pixels.
                button.transform.position = new Vector3(i * 3 - 1.5f, 0, 0);
                button.AddComponent<BoxCollider2D>();
                button.AddComponent<SpriteRenderer>().sprite = slotSprite;
                button.AddComponent<Button2D>();
                ShopButton shopButton = button.AddComponent<ShopButton>();
                shopButton.boughtButtonSprite = soldSprite;
                shopButton.iconRenderer = new GameObject("Icon").AddComponent<SpriteRenderer>();
                shopButton.iconRenderer.transform.parent = button.transform;
                shopButton.priceText = Text(button, font);
                shopButton.shopAmountText = Text(button, font);
                shopButton.playerAmountText = Text(button, font);
                shop.shopButtons.Add(shopButton);
            }
            consumer = new GameObject("Consumer").AddComponent<ItemConsumer>();
        });
    }

    static SpriteText Text(GameObject button, SpriteTextData font)
    {
        GameObject go = new GameObject("Text");
        go.transform.parent = button.transform;
        SpriteText text = go.AddComponent<SpriteText>();
        text.spriteTextData = font;
        text.charRenderer = go.AddComponent<SpriteRenderer>();
        text.text = "";
        return text;
    }

    // What a shop button shows: its sprite|icon|price|shop's count|player's count.
    string Shown(int slot)
    {
        ShopButton button = shop.shopButtons[slot];
        Sprite icon = button.iconRenderer.sprite;
        return string.Join("|", button.GetComponent<SpriteRenderer>().sprite.name, icon != null ? icon.name : "",
            button.priceText.text, button.shopAmountText.text, button.playerAmountText.text);
    }

    static void Load()
    {
        Host.LoadLevel("shop");
        Host.Frame();
    }

    // The mouse over a shop button (camera of size 5 at the origin on 1024x768).
    static void Point(int slot)
    {
        // 76.8 pixels per unit is the 384-pixel half-height over size 5; slot 0 lands at x 396.8
        // and slot 1 at 627.2.
        Host.mousePosition = new Vector3(512 + (slot * 3 - 1.5f) * 76.8f, 384, 0);
    }

    int Slot<T>()
    {
        // Matches the exact type, so Slot<ShopItem> finds the bomb and skips Potion; returns -1 if
        // absent.
        return shop.shopInventory.items.FindIndex(s => s.item != null && s.item.GetType() == typeof(T));
    }

    static Inventory Bag { get { return PlayerData.playerData.playerInventory; } }

    [Fact]
    public void ButtonBuysWithMoneyAndRoomAndBothAreKeptAfterARestart()
    {
        PlayerPrefs.SetInt("money", 12);
        Load();
        // No stock is rolled on a first visit, and no Slot0 object is found.
        Assert.Null(Host.Find("Slot0"));
        // A level's consumer run restocks the shop on the next visit.
        consumer.ConsumeItems();
        Load();
        int p = Slot<Potion>(), b = Slot<ShopItem>();
        // The slot shows its sprite, the potion icon, price 5, one in stock and none held.
        Assert.Equal("slot|potionIcon|5|1|0", Shown(p));

        Point(p);
        Host.Frame();
        Assert.True(info.enabled);
        Assert.Same(potionInfo, info.sprite);
        Host.mousePosition = Vector3.zero;
        // Two frames after the pointer leaves, the description is hidden.
        Host.Frames(2);
        Assert.False(info.enabled);

        int changes = 0;
        shop.shopInventory.onInventoryChange = () => changes++;
        Player.Click("Slot" + p);
        // 12 less the price of 5 leaves 7.
        Assert.Equal(7, PlayerData.playerData.money);
        Assert.Equal(1, Bag.FindItemSlotMatching(potion).count);
        // Sold: the sold sprite, no icon or price, none left and one held.
        Assert.Equal("sold|||0|1", Shown(p));
        // One purchase fires the stock's change callback once.
        Assert.Equal(1, changes);
        // The bomb is affordable at 6, but the bag's one slot is taken: nothing changes.
        Player.Click("Slot" + b);
        Assert.Equal(7, PlayerData.playerData.money);
        Assert.Null(Bag.FindItemSlotMatching(bomb));
        Assert.Equal(1, shop.shopInventory.GetItemSlot(b).count);

        Assert.Empty(Host.errors);
        // Shuts the host down and rebuilds the scene, so everything below comes from PlayerPrefs.
        Host.Shutdown();
        Host.Reset();
        AddScene();
        Load();
        Assert.Equal(7, PlayerData.playerData.money);
        Assert.Equal(1, Bag.FindItemSlotMatching(potion).count);
        // The sold slot stays empty and the bomb keeps its price of 6, so the stock is not rolled
        // again.
        Assert.Null(shop.shopInventory.GetItemSlot(p).item);
        Assert.Equal(6, ((ShopItem)shop.shopInventory.GetItemSlot(b).item).value);
    }

    [Fact]
    public void ConsumerUsesUpConsumablesAndTheShopRollsNewStock()
    {
        room = 2;
        starterItems = true;
        PlayerPrefs.SetInt("money", 3);
        Load();
        // Consumes the potion and leaves the bomb, which is not a consumable.
        consumer.ConsumeItems();
        Assert.Null(Bag.FindItemSlotMatching(potion));
        Assert.Equal(1, Bag.FindItemSlotMatching(bomb).count);

        Load();
        // Each entry is stocked once at a price in its range, however many rolls (2 or 3).
        Assert.Equal(2, shop.shopInventory.items.FindAll(s => s.item != null).Count);
        int b = Slot<ShopItem>();
        Assert.Equal(5, ((ShopItem)shop.shopInventory.GetItemSlot(Slot<Potion>()).item).value);
        Assert.Equal(6, ((ShopItem)shop.shopInventory.GetItemSlot(b).item).value);
        // The bomb costs 6 and money is 3, so the click buys nothing.
        Player.Click("Slot" + b);
        Assert.Equal(3, PlayerData.playerData.money);
        Assert.Equal(1, shop.shopInventory.GetItemSlot(b).count);
        // Removing all of an item reports success.
        Assert.True(Bag.RemoveItem(bomb));
    }
}
