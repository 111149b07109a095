/*
 * Defines a gacha reward entry. Two enums number the item-pack kinds and the reward kinds. A
 * struct carries a float value, a gold price and a string-keyed float table. Two static helpers
 * handle equipment rewards: IsPartType picks out the eight slot reward types, and GetItemPart
 * turns one of them into the matching CItem.e_ItemPart.
 */
using UnityEngine;
using System.Collections.Generic;

public struct stGachaElement
{
    public enum e_GachaItemType
    {
        itempack_bow = 1,
        itempack_armor,
        /// <summary>
        /// itempack_all is set to 0 explicitly. itempack_bow is 1, and itempack_armor follows it as
        /// 2.
        /// </summary>
        itempack_all = 0
    }

    public enum e_GachaRewardType
    { 
        life = 0,
        expPercent,
        exp,
        goldPercent,
        gold,
        cash,
        equipItem,
        rune,
        presentPoint,
        bluePrint,
        couponNormal,
        couponPremium,
        material,
        costumeWeapon,
        costumeArmor,
        weapon,
        armor,
        helm,
        glove,
        shoes,
        necklace,
        ring,
        earring,

        /// <summary>
        /// couponCustom follows earring and so takes 23. Adding new types at the end keeps the
        /// existing numbers. Inserting one earlier would shift every later value, and the eight
        /// part types currently sit at 15 to 22.
        /// </summary>
        couponCustom,
    }

    public float fValue;
    public int iPriceGold;
    /// <summary>
    /// Because this is a reference held inside a struct, every copy of the struct shares one
    /// dictionary. It stays null until it is assigned.
    /// </summary>
    public Dictionary<string, float> dicValue;

    public static bool IsPartType(e_GachaRewardType eGachaRewardType)
    {
        // Returns true for weapon through earring (values 15 to 22) and false for everything else,
        // including equipItem, costumeWeapon and costumeArmor. Callers need this test because
        // GetItemPart also returns weapon for non-part types.
        return (eGachaRewardType == e_GachaRewardType.weapon ||
                eGachaRewardType == e_GachaRewardType.armor ||
                eGachaRewardType == e_GachaRewardType.helm ||
                eGachaRewardType == e_GachaRewardType.glove ||
                eGachaRewardType == e_GachaRewardType.shoes ||
                eGachaRewardType == e_GachaRewardType.necklace ||
                eGachaRewardType == e_GachaRewardType.ring ||
                eGachaRewardType == e_GachaRewardType.earring);

    }

    /// <summary>
    /// Maps a reward type to the equipment slot it fills: each of the eight part types to its own
    /// slot. Every other type falls through to weapon.
    /// </summary>
    public static CItem.e_ItemPart GetItemPart(e_GachaRewardType eGachaRewardType)
    {
        if (eGachaRewardType == e_GachaRewardType.weapon)
            return CItem.e_ItemPart.weapon;

        else if (eGachaRewardType == e_GachaRewardType.armor)
            return CItem.e_ItemPart.armor;

        else if (eGachaRewardType == e_GachaRewardType.glove)
            return CItem.e_ItemPart.glove;

        else if (eGachaRewardType == e_GachaRewardType.shoes)
            return CItem.e_ItemPart.shoes;

        else if (eGachaRewardType == e_GachaRewardType.necklace)
            return CItem.e_ItemPart.necklace;

        else if (eGachaRewardType == e_GachaRewardType.helm)
            return CItem.e_ItemPart.helm;

        else if (eGachaRewardType == e_GachaRewardType.ring)
            return CItem.e_ItemPart.ring;

        else if (eGachaRewardType == e_GachaRewardType.earring)
            return CItem.e_ItemPart.earring;
        
        // 장비아이템이 아닐때 기본값은 무기로 처리
        return CItem.e_ItemPart.weapon;
    }
}
