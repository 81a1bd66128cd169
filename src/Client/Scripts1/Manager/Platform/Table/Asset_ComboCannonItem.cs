/*
 * Builds a weighted random picker for combo cannon items from the ItemComboCannonTable XML.
 * InitField loads the table and turns each row's table weight into a percentage share, rounded up.
 * It then repeats the item's pid from the ItemTable that many times in
 * m_comboCannonItemProbability. GetRandomItemPID draws a uniform index into that list, so each
 * pid's chance is its repeat count over the list length. AssetTable's ItemTable must be available,
 * because rows are matched to pids through it.
 */
using Shared;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// One table row: m_tableWeight is the raw XML weight, and m_weight is its rounded-up percentage of
/// the total, which sets how many list entries the item gets.
/// </summary>
[System.Serializable]
public class ComboCannonItem
{
    /// <summary> TID </summary>
    public string m_tid;
    /// <summary> 테이블에 표기된 아이템 발동 가중치 (실제 발동에 사용되지 않음) </summary>
    public int m_tableWeight;
    /// <summary> 실제 발동에 사용되는 가중치</summary>
    [System.NonSerialized]
    public int m_weight;
}

[System.Serializable]
public class Asset_ComboCannonItem
{
    // 전체 가중치 테이블
    private int m_totalTableWeight;

    [System.NonSerialized]
    // 키 = 아이템 TID
    public Dictionary<string, ComboCannonItem> m_comboCannonItemDic = new Dictionary<string, ComboCannonItem>();
    [System.NonSerialized]
    // 실제 발동시 가중치를 비율로 계산해 나온 pid를 Point만큼 추가해놓음. (키 = 아이템 PID)
    public List<int> m_comboCannonItemProbability = new List<int>();

    #region 초기화
    public void InitField()
    {
        // Only the total is reset; the dictionary and probability list keep any earlier contents.
        m_totalTableWeight = 0;

        LoadComboCannonItemTable();
    }
    #endregion

    #region XMLTable 파서
    private void LoadComboCannonItemTable()
    {
        TextAsset stepTable = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ItemComboCannonTable" );

        if (stepTable)
        {
         
            XmlDocument doc = RyXmlTools.loadXml( stepTable );
            
            if( doc != null )
            {
                GetComboCannonItemElements( doc, "ComboCannonItemList" );
            }
        }
        else
        {
            DebugLog.GetInstance().Write( DebugLog.Type.Warning, "[경고] Load Error (ItemComboCannonTable)" );
        }
    }
    
    // 아이템들을 파싱하여 asset 생성
    private void GetComboCannonItemElements ( XmlDocument doc, string tagName )
    {
        XmlNodeList nodeList = doc.GetElementsByTagName( tagName );
        
        if ( nodeList != null )
        {
            ItemTable item_table = AssetTable.Instance.m_ItemTable;
            if ( item_table == null )
            {
                //치명적 / ItemTable singleton object is unreferenced object. ( ItemComboCannonTable )
                DebugLog.GetInstance().Write( DebugLog.Type.Error, "[Error] 아이템테이블의 싱글톤 객체가 참조되지 않은 객체임 ( ItemComboCannonTable )" );
                return;
            }
            XmlNodeList itemList = nodeList[0].ChildNodes;

            if ( itemList == null )
            {
                //치명적 / The node list of table is unreferenced object. ( ItemComboCannonTable )
                DebugLog.GetInstance().Write( DebugLog.Type.Error, "[Error] 테이블의 노드리스트가 참조되지 않은 객체임 ( ItemComboCannonTable )" );
                return;
            }

            // Rows with an empty tid or an already-seen tid are logged and skipped, so the first
            // occurrence wins and is counted in the total only once.
            for ( int i = 0, max = itemList.Count; i < max; i++ )
            {
                XmlNode node = itemList[ i ];

                string tid = node.Attributes[ "tid" ].Value;
                if ( string.IsNullOrEmpty( tid ) )
                {
                    //치명적 / There is an empty item in table : tid field ( ItemComboCannonTable )
                    DebugLog.GetInstance().Write( DebugLog.Type.Error, "[Error] 테이블의 tid 필드가 비어있음 ( ItemComboCannonTable )" );
                    continue;
                }
                if ( m_comboCannonItemDic.ContainsKey( tid ) )
                {
                    //치명적 / There is an item with the same tid duplicate ( ItemComboCannonTable )
                    DebugLog.GetInstance().Write( DebugLog.Type.Error, "[Error] 동일한 tid를 가진 아이템이 존재함 ( ItemComboCannonTable ): " + tid );
                    continue;
                }

                // 1. 아이템 생성 && 속성 취득
                ComboCannonItem cannonItem = new ComboCannonItem();
                cannonItem.m_tid = tid;

                // 등장가중치
                XmlAttribute attr = node.Attributes[ "weight" ];
                // A row without weight keeps 0; it stays in the dictionary but gets no entries in
                // the probability list.
                if ( attr != null )
                {
                    cannonItem.m_tableWeight = int.Parse( attr.Value );
                }

                // 2. 아이템 추가
                m_comboCannonItemDic.Add( cannonItem.m_tid, cannonItem );

                // 3. 테이블 총 가중치 더하기
                m_totalTableWeight += cannonItem.m_tableWeight;

            }
            
            // 아이템들에 대해 for 반복문에 돌려 m_weight를 매핑해준다.
            Dictionary<string, ComboCannonItem>.Enumerator etr = m_comboCannonItemDic.GetEnumerator();
            for ( int i = 0, max = m_comboCannonItemDic.Count; i < max; i++ )
            {
                etr.MoveNext( );
                ComboCannonItem cur = etr.Current.Value;
                if ( cur == null )
                    continue;

                // 가중치 얻기 
                float rate = ( float )cur.m_tableWeight / ( float )m_totalTableWeight;
                rate *= 100f;
                cur.m_weight = Mathf.CeilToInt( rate );
            }
            etr = m_comboCannonItemDic.GetEnumerator();
            for( int i = 0, max = m_comboCannonItemDic.Count; i < max; i++) 
            { 
                etr.MoveNext( ); 
                ComboCannonItem cur = etr.Current.Value; 
                if( cur == null ) 
                    continue; 
                
                // Items whose TID has no model in the ItemTable get no entries and can never be
                // drawn, though their weight still counted toward the total.
                ItemModel model = item_table.GetItemModel( cur.m_tid );
                if( model == null ) 
                    continue;

                int pid = model.pid;
                // Appends the pid m_weight times; with weights 34 and 67, the first pid is drawn
                // with chance 34/101.
                for( int refCount = cur.m_weight, increment = 0; increment < refCount; increment++ ) 
                {
                    m_comboCannonItemProbability.Add( pid );
                }

            }

        }
    }
    #endregion

    #region ( 외부인터페이스 )
    /// <summary>
    /// Returns -1 when the list is empty: before InitField, after a failed load, or when no row
    /// resolved to a pid.
    /// </summary>
    public int GetRandomItemPID( )
    {
        int max = m_comboCannonItemProbability.Count;
        if ( max == 0 )
            return -1;

        // The integer overload of Range excludes max, so randomIndex is always a valid index.
        int randomIndex = UnityEngine.Random.Range( 0, max );
        return m_comboCannonItemProbability[ randomIndex ];
    }
    #endregion
}
