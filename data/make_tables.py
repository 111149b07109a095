#!/usr/bin/env python3
# Builds the game's encrypted data tables: reads each plain XML source in this folder, checks that
# it is well-formed, XORs its UTF-8 bytes with the loader's key (repeated) and writes the result to
# ../StreamingAssets/<name>.lkt. The same XOR decrypts (see src/CEncryptor.cs).
import os
import xml.etree.ElementTree as ET

HERE = os.path.dirname(os.path.abspath(__file__))
OUT = os.path.join(HERE, "..", "StreamingAssets")

# Table name -> key prefix used by its loader; the key is prefix + table name.
TABLES = {
    "language_table": "calmetro",                    # src/CLanguageControl.cs
    "D2_quests_table": "XOR_KEY_PLACEHOLDER",        # src/CQuestControl.cs
    "domong_dropitem_table": "TABLE_KEY_PLACEHOLDER",  # src/CItemControl.cs
    "shop_table": "calmetro",                        # src/CShopControl.cs via CControl.LoadTable
    "map_table": "calmetro",                         # src/CMapControl.cs
    "card_table": "calmetro",                        # src/CCardControl.cs
    "character_table": "calmetro",                   # src/CCharacterControl.cs
    "skill_table": "calmetro",                       # src/CSkillControl.cs
    "missile_table": "calmetro",                     # src/CMissileManager.cs
    "motion_sound_table": "calmetro",                # src/CSoundControl.cs
    "unit_exp_table": "calmetro",                    # src/CUnitControl.cs
    "achieve_table": "calmetro",                     # src/CAchieveControl.cs
}


def xor(data, key):
    k = key.encode("utf-8")
    return bytes(b ^ k[i % len(k)] for i, b in enumerate(data))


def main():
    os.makedirs(OUT, exist_ok=True)
    for name, prefix in TABLES.items():
        with open(os.path.join(HERE, name + ".xml"), "rb") as f:
            plain = f.read()
        ET.fromstring(plain)  # raises on malformed XML
        with open(os.path.join(OUT, name + ".lkt"), "wb") as f:
            f.write(xor(plain, prefix + name))
        print("wrote StreamingAssets/%s.lkt (%d bytes)" % (name, len(plain)))


if __name__ == "__main__":
    main()
