/*
 * Data holders for item bundles: one item TID mapped to a list of count, price, m_dc and
 * payment-type entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NMSSSV;
using Shared;

[Serializable]
public class Bundle
{
	public short					m_count;
	public short					m_price;
	public byte						m_dc;
	public Asset_Common.PaymentType	m_payType;
}

[Serializable]
public class ItemBundle
{
	public int					m_tid;
	public List<Bundle>			m_bundleList = new List<Bundle>();
}
