/*
 * Carries the data for playing effects on one target Actor: lists of effect paths, animation
 * names, hit flags and damage values, plus a timing value and a heal flag, all filled in one step
 * by the constructor.
 */
using System.Collections.Generic;

namespace GuildMaster
{
    public class CreateEffect_Data //エフェクト再生用クラス
    {
        /// <summary>
        /// The constructor stores the list references it is given without copying them, so later
        /// changes the caller makes to those lists also show through these fields.
        /// </summary>
        public CreateEffect_Data(List<string> _hiteffect, List<string> _filenames, List<bool> _attackResult,
            List<bool> _result, Actor _target, int _effTime,
            List<int> _damage, bool _isHeal)
        {
            hiteffect = _hiteffect;
            filenames = _filenames;
            attackResult = _attackResult;
            result = _result;
            target = _target;
            effTime = _effTime;
            damage = _damage;
            isHeal = _isHeal;
        }

        public List<string> hiteffect; //ヒットエフェクトのパス
        public List<string> filenames; //アニメ名
        public List<bool> attackResult; //ダメージを受けたかどうかのResult
        public List<bool> result; //命中不命中(みかわし用)
        public Actor target;
        public int effTime; //演出に使う値
        public List<int> damage; //演出に使う値
        public bool isHeal; //回復判定用
    }
}
