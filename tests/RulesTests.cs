/*
 * Calls TitleControll's static hint and item functions directly, without a player. The item state
 * is static, so each item test calls itemClear before relying on it.
 */
using Xunit;

/// <summary>The rules in TitleControll's statics that every stage rests on.</summary>
public class RulesTests
{
    [Fact]
    public void HintsAreGivenPerStageAndEmptyOutsideTheTenStages()
    {
        Assert.Equal("妹を探しに校内へ入りたいけど、ゾンビが邪魔ね", TitleControll.hint1Get(0));
        Assert.Equal("ロッカーの中に4つのヒントが隠されているよ", TitleControll.hint2Get(1));
        Assert.Equal("動物を英語になおしてみてね", TitleControll.hint3Get(2));
        Assert.Equal("校歌を思い出して！", TitleControll.hint4Get(9));
        // Hints exist for stages 0 to 9; -1 and 10 give empty strings.
        foreach (var stage in new[] { -1, 10 })
        {
            Assert.Equal(string.Empty, TitleControll.hint1Get(stage));
            Assert.Equal(string.Empty, TitleControll.hint2Get(stage));
            Assert.Equal(string.Empty, TitleControll.hint3Get(stage));
            Assert.Equal(string.Empty, TitleControll.hint4Get(stage));
        }
    }

    [Fact]
    public void ItemsStayPackedAndTheNinthIsDropped()
    {
        TitleControll.itemClear();
        for (short k = 1; k <= 9; k++) TitleControll.itemAdd(k);
        Assert.Equal(8, TitleControll.g_info_itemCnt);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, TitleControll.g_info_item);

        TitleControll.selectItem(3);
        // Using slot 1 shifts the later items left and zeroes the last slot; it also clears the
        // selection, though slot 3 was the one selected.
        TitleControll.itemUse(1);
        Assert.Equal(new[] { 1, 3, 4, 5, 6, 7, 8, 0 }, TitleControll.g_info_item);
        Assert.Equal(7, TitleControll.g_info_itemCnt);
        Assert.Equal(0, TitleControll.g_info_selectItem);

        // Slot 8 is empty after the shift, so using it leaves the count at 7; on an empty list
        // itemUse(0) keeps the count at 0.
        TitleControll.itemUse(8);
        Assert.Equal(7, TitleControll.g_info_itemCnt);
        TitleControll.itemClear();
        TitleControll.itemUse(0);
        Assert.Equal(0, TitleControll.g_info_itemCnt);
        Assert.Equal(new int[8], TitleControll.g_info_item);
    }

    [Fact]
    public void SlotsAreOneBasedWithZeroForNone()
    {
        TitleControll.itemClear();
        TitleControll.itemAdd(4);
        TitleControll.itemAdd(10);
        Assert.Equal(2, TitleControll.searchItem(10));
        Assert.Equal(0, TitleControll.searchItem(7));
        // Searching for 0 finds the first empty slot, which is 3 after two items.
        Assert.Equal(3, TitleControll.searchItem(0));
        Assert.Equal(4, TitleControll.getSelectItem(1));
        Assert.Equal(0, TitleControll.getSelectItem(0));

        TitleControll.selectItem(2);
        // Slot 9 is out of range, so the selection stays at 2.
        TitleControll.selectItem(9);
        Assert.Equal(2, TitleControll.g_info_selectItem);
        TitleControll.itemClear();
        Assert.Equal(0, TitleControll.g_info_selectItem);
    }

    [Fact]
    public void ItemInfoNamesItemsAndMemosOnlyWhenSet()
    {
        Assert.Equal("弾丸をセットした", TitleControll.getItemInfo(1, 1));
        Assert.Equal("塩をセットした", TitleControll.getItemInfo(8, 1));
        Assert.Equal("メモを読んだ\n春=6193", TitleControll.getItemInfo(10, 1));
        Assert.Equal("メモを読んだ\n豊臣秀吉は????", TitleControll.getItemInfo(19, 1));
        // A second argument of 0 gives no text, and items 9 and 20 give none either.
        Assert.Equal(string.Empty, TitleControll.getItemInfo(1, 0));
        Assert.Equal(string.Empty, TitleControll.getItemInfo(9, 1));
        Assert.Equal(string.Empty, TitleControll.getItemInfo(20, 1));
    }
}
