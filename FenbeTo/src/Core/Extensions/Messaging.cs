/*
 * Registration and approval messages for coach and player, numbered CoachReg 0 to PlayerApproval
 * 3.
 */
namespace FenbeTo.Core.Extensions
{
    public enum Messaging
    {
        CoachReg,
        PlayerReg, 
        CoachApproval,
        PlayerApproval,
    }
}
