using System.Collections.Generic;

#region base

/// <summary>
/// Base for every wire message; ToString lists the fields through reflection, which the handlers
/// use in their log lines.
/// </summary>
public abstract class BasedProtoMsg
{
    public override string ToString()
    {
        return Mmo.ObjectUtils.ToStringReflection(this);
    }
}
#endregion

#region ClientToServer
/// <summary>
/// 账户社交账号登录
/// </summary>
public class CsAccountSignInSocial : BasedProtoMsg
{
    /// <summary>
    ///社交平台
    /// </summary>
    public string providerId { get; set; }
    /// <summary>
    ///社交平台用户主键
    /// </summary>
    public string providerUserId { get; set; }

    /// <summary>
    /// 操作系统
    /// </summary>
    public string runtimePlatform { get; set; }

    /// <summary>
    ///安装包标识符
    /// </summary> 
    public string packageName { get; set; }

    /// <summary>
    ///安装包版本号
    /// </summary>
    public string versionName { get; set; }   

    /// <summary>
    ///活动类型
    /// </summary>
    public int hbType { get; set; }


}
#endregion

#region ServerToClient

/// <summary>
/// 账户社交账号登录
/// </summary>
public class ScAccountSignInSocial : BasedProtoMsg
{
    public string accessToken { get; set; }

    /// <summary>
    /// Typed object because the server's id type is not fixed here; the handler only calls ToString
    /// on it.
    /// </summary>
    public object userId { get; set; }

}
#endregion

#region ClientToServer
/// <summary>
/// 系统心跳存活
/// </summary>
public class CsSystem_keep_alive : BasedProtoMsg
{
    /// <summary>
    /// 客户端心跳响应毫秒数
    /// </summary>
    public string clientTimeMillis { get; set; }

    /// <summary>
    /// 客户端心跳ping的毫秒数
    /// </summary>
    public string pingTimeMillis { get; set; }
}
#endregion

#region ServerToClient
/// <summary>
/// 系统心跳存活
/// </summary>
public class ScSystem_keep_alive : BasedProtoMsg
{
    /// <summary>
    /// 客户端心跳响应毫秒数
    /// </summary>
    public string clientTimeMillis { get; set; }

    /// <summary>
    /// 服务端心跳响应毫秒数
    /// </summary>
    public string serverTime { get; set; }

}
#endregion

#region ServerToClient
/// <summary>
/// 系统错误
/// </summary>
public class ScSystemError : BasedProtoMsg
{
    /// <summary>
    /// 错误码
    /// </summary>
    public string code { get; set; }

    /// <summary>
    /// 错误消息
    /// </summary>
    public string message { get; set; }
}
#endregion



#region 大厅公共结构体定义
/// <summary>
/// 钱包信息
/// </summary>
public class PsBallMyEat : BasedProtoMsg
{
    /// <summary>
    /// 余额
    /// </summary>
    public double balance { get; set; }

    /// <summary>
    /// 是否可点击提现记录标识:0=>不可点击,1=> 可点击
    /// </summary>

    public int withdrawalRecordFlag { get; set; }
    /// <summary>
    ///最小可提现金额(余额&lt;最小可提现金額时不可点击去提现)
    /// </summary>


    public double minWithdrawalAmount{get;set;}
    /// <summary>
    /// 余额>X,且X>最小可提现金额时，toast提醒“超过3元可以提交审核”
    /// </summary>

    public double moreXWithdrawalAmount { get; set; }
    
    /// <summary>
    /// 提现明细
    /// </summary>
    /// 
    public List<PsBallKnapsackOpt> withdrawalOpts { get; set; }
}

/// <summary>
/// 支付配置
/// </summary>
public class PsBallKnapsackOpt : BasedProtoMsg
{
    /// <summary>
    /// 提现金额
    /// </summary>
    public double amount { get; set; }
    /// <summary>
    /// 操作说明(例如“好友赠送5福币”、“完成活动获得5福币”)
    /// </summary>
    public int type { get; set; }
}

#endregion

#region 背包信息

/// <summary>
/// 获取我的钱包信息
/// </summary>
public class CsBallGetMyEat : BasedProtoMsg
{
    /// <summary>
    /// 跳过账号校验的API
    /// </summary>
    public string accessToken { get; set; }


}

/// <summary>
/// 获取我的钱包信息 ScBallGetMyEat
/// </summary>
public class ScBallGetMyEat : BasedProtoMsg
{
    /// <summary>
    /// 钱包信息
    /// </summary>
    public PsBallMyEat wallet { get; set; }
}
#endregion

#region 盒子领取信息

/// <summary>
/// Request for red-gift box state; redPacketParam means the hit count for type 1 and is fixed at
/// 100 for type 2.
/// </summary>
public class CsBallGetBallState : BasedProtoMsg
{
    /// <summary>
    /// 红包类型1击中小球2停留
    /// </summary>
    public int redPacketType { get; set; }
    /// <summary>
    /// 红包参数
    /// </summary>
    public int redPacketParam { get; set; }

}

/// <summary>
/// 获取盒子领取信息
/// </summary>
public class ScBallGetBalltate : BasedProtoMsg
{
    /// <summary>
    /// 状态码1消失2领取
    /// </summary>
    public int stateCode { get; set; }
    /// <summary>
    /// 红包类型1击中小球2停留
    /// </summary>
    public int redPacketType { get; set; }
    /// <summary>
    /// 红包口令
    /// </summary>
    public string redPacketToken { get; set; }





}

#endregion

#region 打开红包
public class CsBall_openBall : BasedProtoMsg
{
    /// <summary>
    /// 红包口令
    /// </summary>
    public string redPacketToken { get; set; }

    /// <summary>
    /// Sent as int 0 or 1 rather than bool to match the server field.
    /// </summary>
    public int giveUpFlag { get; set; }//0:继续领取  1：放弃领取


}
public class ScBall_openBall : BasedProtoMsg
{
    ///<summary>
    ///是否领过：-2=>系统繁忙，请重试，100=>获取成功，101=>红口令已找不到，102=>该红包不属于你，103=>红包已过期，104=>红包已领完
    ///</summary>
    public int resultCode { get; set; }

    /// <summary>
    /// 红包金额
    /// </summary>
    public double redPacketAmount { get; set; }


    /// <summary>
    /// 钱包信息
    /// </summary>
    public PsBallMyEat wallet { get; set; }

    public int giveUpFlag { get; set; }//0:继续领取  1：放弃领取
}
#endregion

#region 客户端质量日志筛报

/// <summary>
/// 客户端质量日志筛报
/// </summary>
public class CsSystemClientReport : BasedProtoMsg
{
    /// <summary>
    /// 日志关键字
    /// </summary>
    public string key { get; set; }
    /// <summary>
    /// 备注
    /// </summary>
    public string value { get; set; }

    /// <summary>
    /// 备注2
    /// </summary>
    public string value2 { get; set; }
    /// <summary>
    /// 备注3
    /// </summary>
    public string value3 { get; set; }

    /// <summary>
    /// 备注4
    /// </summary>
    public string value4 { get; set; }
    /// <summary>
    /// 备注5
    /// </summary>
    public string value5 { get; set; }
}
/// <summary>
/// 客户端质量日志筛报
/// </summary>
public class ScSystemClientReport : BasedProtoMsg
{
    /// <summary>
    /// 日志关键字
    /// </summary>
    public string key { get; set; }
    /// <summary>
    /// 备注
    /// </summary>
    public string value { get; set; }
    /// <summary>
    /// 备注2
    /// </summary>
    public string value2 { get; set; }
    /// <summary>
    /// 备注3
    /// </summary>
    public string value3 { get; set; }
    /// <summary>
    /// 备注4
    /// </summary>
    public string value4 { get; set; }
    /// <summary>
    /// 备注5
    /// </summary>
    public string value5 { get; set; }
}
#endregion

#region 三角球领取金额
/// <summary>
/// 三角球领取金额
/// </summary>
public class CsBallWithdraw : BasedProtoMsg
{
    /// <summary>
    /// 金额
    /// </summary>
    public double amount { get; set; }
    /// <summary>
    /// 支付宝账号
    /// </summary>
    public string alipayAccount { get; set; }
    /// <summary>
    /// 真实物姓名
    /// </summary>
    public string realName { get; set; }
    /// <summary>
    /// 电话
    /// </summary>
    public string mobilePhone { get; set; }
}
/// <summary>
/// Withdrawal reply carrying the new order and the updated wallet.
/// </summary>
public class ScBallWithdraw : BasedProtoMsg
{

    /// <summary>
    /// 订单
    /// </summary>
    public PsKnapsackOrder withdrawalOrder { get; set; }

    /// <summary>
    /// 钱包信息
    /// </summary>
    public PsBallMyEat wallet { get; set; }
}


/// <summary>
///  兑换订单
/// </summary>
public class PsKnapsackOrder : BasedProtoMsg
{
    /// <summary>
    /// The order amount is a string here although the request amount is a double.
    /// </summary>
    public string id { get; set; }

    /// <summary>
    /// 创建日期
    /// </summary>
    public string createdAt { get; set; }
    /// <summary>
    /// 修改日期
    /// </summary>
    public string updatedAt { get; set; }
    /// <summary>
    /// 数据行 版本号
    /// </summary>
    public double dataVersion { get; set; }

    /// <summary>
    /// 用户主键
    /// </summary>
    public int userId { get; set; }
    /// <summary>
    /// 订单状态
    /// </summary>
    public int stateCode { get; set; }
    /// <summary>
    /// 兑换金额
    /// </summary>
    public string amount { get; set; }


    /// <summary>
    /// 支付宝
    /// </summary>
    public string alipayAccount { get; set; }
    /// <summary>
    /// 姓名
    /// </summary>
    public string realName { get; set; }

    /// <summary>
    /// 手机号码
    /// </summary>
    public string mobilePhone { get; set; }
}

#endregion

#region 获取三角球领取记录
/// <summary>
/// 获取三角球领取记录
/// </summary>
public class CsKnapsackOrdersHistory : BasedProtoMsg
{
    /// <summary>
    /// 跳过账户校验的接入口标识
    /// </summary>
    public string accessToken { get; set; }
}

/// <summary>
/// 三角球领取记录
/// </summary>
public class ScKnapsackOrdersHistory : BasedProtoMsg
{
    /// <summary>
    /// 兑换记录
    /// </summary>
    public List<PsKnapsackOrder> orders { get; set; }
}


#endregion


#region 系统版本控制
public class CsSystem_VersionController : BasedProtoMsg
{
    /// <summary>
    /// 客户端版本
    /// </summary>
    public string appVersion { get; set; }

    /// <summary>
    /// 功能选项ID(31--版署需求视频开关
    /// </summary>
    public string optionId { get; set; }

}
/// <summary>
/// value is a string "0" or "1", not a number, so callers must compare it as text.
/// </summary>
public class ScSystem_VersionController : BasedProtoMsg
{
    /// <summary>
    /// 客户端版本
    /// </summary>
    public string appVersion { get; set; }

    /// <summary>
    /// 功能选项ID(31--版署需求视频开关
    /// </summary>
    public string optionId { get; set; }

    /// <summary>
    /// ：0=>关闭，1=>开启
    /// </summary>
    public string value { get; set; }
}
#endregion

#region 拿取社交账号好友信息

/// <summary>
/// 拿取社交账号好友信息
/// </summary>
public class CsAccountGetSocialConnections : BasedProtoMsg
{
}
/// <summary>
///  拿取社交账号好友信息返回
/// </summary>
public class ScAccountGetSocialConnections : BasedProtoMsg
{
    /// <summary>
    /// 社交账户信息
    /// </summary>
    public PsSocialUserConnection[] connections { get; set; }


}

/// <summary>
/// 账户社交账户连接
/// </summary>
public class PsSocialUserConnection : BasedProtoMsg
{
    /// <summary>
    /// 社交平台
    /// </summary>
    public string providerId { get; set; }

    /// <summary>
    /// 社交平台用户主键
    /// </summary>
    public string providerUserId { get; set; }

    /// <summary>
    /// 社交平台昵称
    /// </summary>
    public string displayName { get; set; }

    /// <summary>
    /// 社交平台头像
    /// </summary>
    public string imageUrl { get; set; }
}
#endregion

#region 绑定社交账号
/// <summary>
/// 绑定社交账号
/// </summary>
public class CsAccountConnectSocial : BasedProtoMsg
{
    /// <summary>
    /// 社交平台
    /// </summary>
    public string providerId { get; set; }

    /// <summary>
    /// 社交平台用户主键
    /// </summary>
    public string providerUserId { get; set; }

    /// <summary>
    /// 物理身份令牌
    /// </summary>
    public string accessToken { get; set; }

    /// <summary>
    /// 物理刷新令牌
    /// </summary>
    public string refreshToken { get; set; }

    /// <summary>
    /// 微信统一ID
    /// </summary>
    public string unionId { get; set; }

    /// <summary>
    /// 社交平台昵称
    /// </summary>
    public string nickname { get; set; }

    /// <summary>
    /// 社交平台头像
    /// </summary>
    public string imageUrl { get; set; }

}

#region ScAccountConnectSocial
/// <summary>
/// 绑定社交账号
/// </summary>
public class ScAccountConnectSocial : BasedProtoMsg
{
    /// <summary>
    /// 返回码, -1=>加密信息与其他信息不匹配, -2=>社交账号已被绑定, -3=>该手机号没有输入验证码和获取验证码记录,   -4=>输入的验证码错误超时,  0=>成功
    /// </summary>
    public int resultCode { get; set; }
}
#endregion
#endregion
