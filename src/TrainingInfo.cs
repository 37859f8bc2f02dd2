/*
 * Plain serializable records: a training entry with its texts, dialog lines and per-level effect
 * data, and an achievement entry giving its level, effect type and value.
 */
using LitJson;
using ResData;
using System;

[Serializable]
public class TrainingInfo
{
    public int id;
    public string name;
    public string words;
    public string dec;
    public string[] arrDialog;
    public TrainingLvEftInfo[] lvInfos;
}

[Serializable]
public class AchieveInfo
{
    public int sID;       //成就序号
    public string name;   //成就的名字;
    public int lv;        //成就等级　1、3、5、7、9
    public int sLv;       //子等级　1 2 3
    public EFFECT_TYPE eType; //效果类型
    public float eValue;      //效果数值（百分比）


}
