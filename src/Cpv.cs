/*
 * Holds one package record of two text fields and two integers, and turns it into, or back from, a
 * single comma-joined line in the order ds, cp, price, sale.
 */
using UnityEngine;
using System;

/// <summary>
/// package
/// </summary>
public class Cpv
{
    public string ds { get; set; }
    public string cp { get; set; }
    public int price { get; set; }
    public int sale { get; set; }

    public override string ToString()
    {
        string data = string.Empty;
        data += ds;
        data += "," + cp;
        data += "," + price.ToString();
        data += "," + sale.ToString();
        return data;
    }
    public bool fromString(string data)
    {
        char[] split = { ',' };
        // Empty fields are dropped, so "a,,5,1" gives three parts and is rejected, and a comma
        // inside ds or cp also changes the count. A non-numeric price or sale makes Int32.Parse
        // throw after ds and cp are already set.
        string[] arr = data.Split(split, StringSplitOptions.RemoveEmptyEntries);
        if (arr != null && arr.Length == 4)
        {
            this.ds = arr[0];
            this.cp = arr[1];
            this.price = Int32.Parse(arr[2]);
            this.sale = Int32.Parse(arr[3]);
            return true;
        }
        return false;
    }
}
