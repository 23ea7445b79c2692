using System.Collections.Generic;

namespace Assets.Scripts.PanelStart
{

    /// <summary>
    /// 关卡(静态信息)
    /// </summary>
    public class Level
    {
        public int no;//关卡序号
        public string name = string.Empty;//关卡名称
        public string weather = string.Empty;//关卡背景天气
        public string map = string.Empty;//关卡背景地图
        public string drama = string.Empty;//剧情文本
        public string taskDes = string.Empty;//任务描述
        /// <summary>
        /// Filled in order from the three StarStandard values.
        /// </summary>
        public int oneStar;//一星标准
        public int twoStar;//二星标准
        public int threeStar;//三星标准
        public int starMatchNum;//匹配个数
        /// <summary>
        /// Items of StarMatch without its enclosing characters, matched against outfit resource
        /// names.
        /// </summary>
        public List<string> starMatchList = new List<string>();
    }
}
