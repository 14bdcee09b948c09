/*
 * Parses hex colour text, with or without a leading '#', into a Color, reading two hex digits per
 * channel. Alpha defaults to 255 when there is no fourth pair.
 */
using UnityEngine;
using System;
using System.Globalization;

public static class StringExtensions
{
    public static Color HexStringToColor(this string hex)
    {
        // Null or empty input logs an error and returns opaque red instead of throwing.
        if (string.IsNullOrEmpty(hex))
        {
            Debug.LogError("HexToColor: ERROR - Empty String");
            return new Color32(255, 0, 0, 255);
        }

        if (hex.Substring(0, 1) == "#")
        {
            var R = byte.Parse(hex.Substring(1, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
            var G = byte.Parse(hex.Substring(3, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
            var B = byte.Parse(hex.Substring(5, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
            // A length above 8 means '#RRGGBBAA'. For example, '#FF800080' gives R 255, G 128, B
            // 0, A 128, while '#FF8000' stays opaque.
            if (hex.Length > 8)
            {
                var A = byte.Parse(hex.Substring(7, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
                return new Color32(R, G, B, A);
            }

            return new Color32(R, G, B, 255);
        }
        else
        {
            var R = byte.Parse(hex.Substring(0, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
            var G = byte.Parse(hex.Substring(2, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
            var B = byte.Parse(hex.Substring(4, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
            // Without '#', the same digits sit one place earlier, so eight characters carry alpha.
            if (hex.Length > 7)
            {
                var A = byte.Parse(hex.Substring(6, 2), NumberStyles.AllowHexSpecifier | NumberStyles.HexNumber);
                return new Color32(R, G, B, A);
            }

            return new Color32(R, G, B, 255);
        }
    }
}
