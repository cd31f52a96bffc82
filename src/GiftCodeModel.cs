/*
 * Holds a gift code with energy, coin and crystal amounts and converts it to and from a
 * comma-separated line.
 */
using System;
using UnityEngine;

public class GiftCodeModel
{
	public int energy;
	public int coin;
	public int crystal;

	public int dateExpirce;
	public int monExpirce;
	public int yearExpirce;

	public string giftCode = "";

	/// <summary>
	/// Writes code,energy,coin,crystal; the three expiry fields are not included.
	/// </summary>
	public override string ToString()
	{
		String toString = "";
		// first is gift code;
		toString += giftCode;
		toString += ("," + energy);
		toString += ("," + coin);
		toString += ("," + crystal);
		return toString;
	}

	public Boolean fromString(String data)
	{
		// Empty pieces are dropped, so "X,,5,1,2" still yields four values.
		string[] strings = data.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

		// phai xem so tham so so du
		if (strings.Length != 4)
			return false;
		// A non-numeric or out-of-range amount returns false, possibly after giftCode and earlier
		// amounts were already overwritten.
		try
		{
			giftCode = strings[0];
			energy = int.Parse(strings[1]);
			coin = int.Parse(strings[2]);
			crystal = int.Parse(strings[3]);

			return true;
		}
		catch (Exception e)
		{
			return false;
		}
	}
}
