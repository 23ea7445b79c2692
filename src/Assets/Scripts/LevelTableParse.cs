using System.Collections.Generic;
using Assets.Scripts.PanelStart;
using LitJson;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// 关卡表解析：the LevelTable resource as a list of levels in table order, shared by the
    /// chapter panels and the wardrobe managers.
    /// </summary>
    public static class LevelTableParse
    {
        public static List<Level> levelList = new List<Level>();//关卡信息（静态）

        /// <summary>
        /// Reads the table again into a new list, so calling it twice does not repeat levels.
        /// </summary>
        public static void Initiate()
        {
            levelList = new List<Level>();
            // The LevelTable resource is walked entry by entry, and each entry must carry every key
            // read below.
            JsonData jsonDataRoot = JsonMapper.ToObject(Resources.Load("LevelTable").ToString());
            foreach (JsonData jsonData in jsonDataRoot)//遍历根节点的所有节点
            {
                Level level = new Level();//关卡静态信息类

                int no = int.Parse(jsonData["No"].ToString());//关卡序号
                string name = jsonData["Name"].ToString();//关卡名称
                string weather = jsonData["Weather"].ToString();//关卡背景天气
                string map = jsonData["Map"].ToString();//关卡背景地图
                string drama = jsonData["Drama"].ToString();//剧情文本
                string taskDes = jsonData["TaskDes"].ToString();//任务描述
                string star = jsonData["StarStandard"].ToString();//星级标准
                // StarStandard holds at least three comma-separated integers. For example "10,20,30"
                // gives oneStar 10, twoStar 20 and threeStar 30; fewer parts throw.
                string[] starStandardList = star.Split(new char[] { ',' });//星级标准列表
                int oneStar = int.Parse(starStandardList[0]);//星级标准列表
                int twoStar = int.Parse(starStandardList[1]);//星级标准列表
                int threeStar = int.Parse(starStandardList[2]);//星级标准列表
                int starMatchNum = int.Parse(jsonData["StarMatchNum"].ToString());//匹配个数
                string starMatch = jsonData["StarMatch"].ToString();//星级匹配
                // StarMatch is stored with one enclosing character on each side. "[a,b]" becomes "a,b"
                // and then the items "a" and "b"; spaces after commas stay in the items.
                string starMatch1 = starMatch.Remove(starMatch.Length - 1, 1);//去掉右括号
                string starMatch2 = starMatch1.Remove(0, 1);//去掉左括号
                string[] starMatchs = starMatch2.Split(new char[] { ',' });//每个expression对象
                foreach (string values in starMatchs)
                {
                    level.starMatchList.Add(values);
                }
                level.no = no;
                level.name = name;
                level.weather = weather;
                level.map = map;
                level.drama = drama;
                level.taskDes = taskDes;
                level.oneStar = oneStar;
                level.twoStar = twoStar;
                level.threeStar = threeStar;
                level.starMatchNum = starMatchNum;
                // Position in levelList follows the table order, not the No field, and other code
                // indexes by position.
                levelList.Add(level);//加到列表里可以从外面获取


            }
        }
    }
}
