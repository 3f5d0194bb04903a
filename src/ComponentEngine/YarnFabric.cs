/*
 * Records timed affairs and actions as uint time intervals in two interval trees and settles
 * conflicts between them with the bit masks in YarnMeta. AttachAffair and AttachAction first
 * reject a new interval that an active overlapping entry forbids, then shorten it against earlier
 * entries that squeeze it, and remove current entries it squeezes, handing those back in lists.
 * Those lists can then go to AttachSqueezedAffairs or AttachSqueezedActions, which re-add the
 * entries as inactive intervals ending at now. State queries OR together the base_type bits of the
 * active intervals covering a moment.
 */
using System;
using System.Collections.Generic;

namespace ComponentEngine
{
    /// <summary>
    /// Payload of one interval: the meta masks, the active flag, the two group ids and the owner
    /// object, which the Squeeze and Finish methods match by reference.
    /// </summary>
    public class YarnData
    {
        public YarnMeta meta;
        /// <summary>
        /// Inactive entries stay in the trees but are skipped by the state bits and by every
        /// respect and squeeze test.
        /// </summary>
        public bool active;

        /// <summary>
        /// Only a negative respect_group takes part in the respect test, and only a positive
        /// squeeze_group in the squeeze test.
        /// </summary>
        public int respect_group;
        public int squeeze_group;

		public object userdata;

		public YarnData(YarnMeta meta, int respect_group, int squeeze_group, object data, bool active = true)
		{
            this.respect_group = respect_group;
            this.squeeze_group = squeeze_group;
            this.meta = meta;
            this.active = active;
            this.userdata = data;
		}

		/// <summary>
		/// Leaves both groups at 0 and userdata null, so such an entry never matches a group test
		/// and never matches an owner lookup by a non-null object.
		/// </summary>
		public YarnData(YarnMeta meta, bool active = true)
		{
			this.meta = meta;
			this.active = active;
		}
	}

    public class YarnFabric
    {
        /// <summary>
        /// Existing actions never block or shorten a new affair, but a new affair can squeeze
        /// current actions out of actions_.
        /// </summary>
        public IntervalTree<uint, YarnData> affairs_;
        public IntervalTree<uint, YarnData> actions_;

        public YarnFabric()
        {
            affairs_ = new IntervalTree<uint, YarnData>();
            actions_ = new IntervalTree<uint, YarnData>();
        }
     
        public uint  GetAffairStateBits(uint when)
        {
            return GetYarnStateBits(affairs_, when);
        }
        public uint GetActionStateBits(uint when)
        {
            return GetYarnStateBits(actions_, when); 
        }

        public bool DetachAffair(uint low)
        {
            return DetachYarn(affairs_, low);
        }

        public bool DetachAction(uint low)
        {
            return DetachYarn(actions_, low);
        }

        public uint AttachAffair(ref List<KeyValuePair<Interval<uint>, YarnData>> squeezed_affairs,
            ref List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions, uint now, Interval<uint> spec,
			YarnMeta meta, int respect_group, int squeeze_group, AffairBase AffairBase)
        {
		    // An active overlapping affair whose base_type is in respect_affairs, or that shares a
		    // negative respect group, blocks the attach: 0 is returned and nothing is changed.
		    if (TestAffairRespects(spec, meta, respect_group))
		    {
			    return 0;
		    }
            bool conflict = false;
            EYarnAttachStatus attach_status = EYarnAttachStatus.kAttachSuccess;

			//1. 已经过去的间隔与此事务相互影响，则压缩此事务，并标记为压缩。
		    if (spec.Start < now)
		    {
			    // For an interval that started in the past, the end is pulled back to the earliest
			    // start of any active overlapping affair that squeezes this type, never before
			    // spec.Start; e.g. spec [10, 50], now 20 and a squeezer at [30, 40] give end =
			    // max(10, min(30, 50)) = 30.
			    uint end = spec.End;
		        var con = new Interval<uint>(0, end);
			    var squeeze_inter = affairs_.GetIntervalsOverlappingWith(con);
				if (squeeze_inter != null)
				{
					foreach (var kv in squeeze_inter)
                    {           
						if (kv.Value.active && (meta.base_type & kv.Value.meta.squeeze_affairs) != 0)
						{   
							conflict = true;
							end = Math.Max(spec.Start, Math.Min(kv.Key.Start, end));
						}
					}
				}

			    if (conflict)
			    {
				    attach_status |= EYarnAttachStatus.kAttachSqueeze;
				    spec.End = end;
			    }
		    }
		    //2. 此事务被现在或未来事务所影响，并且存在SAME_TYPE和SAME_GROUP关系，则直接压缩此事务。
		    //   更改已存在的和此事务相互影响的余下的间隔为压缩状态。
		    if(spec.End >= now)
		    {
			    // The point interval [now, now] selects only entries current at this moment;
			    // matches are collected first and deleted after the loop, so the tree is not
			    // changed while its results are iterated.
			    var konow = new Interval<uint>(now, now);
			    var vlist = new List<Interval<uint>>();

				// 受影响的affair
				var query_inter = affairs_.GetIntervalsOverlappingWith(konow);
				// Affairs are squeezed by type mask or by a shared positive squeeze group; with
				// neither set the scan is skipped.
				if (query_inter != null && (
					meta.squeeze_affairs != 0 ||
					squeeze_group > 0))
				{
					foreach (var kv in query_inter)
					{
                        if (kv.Value.active)
						{
							// A positive squeeze group is compared with the other affair's
							// squeeze group field.
							if ((meta.squeeze_affairs & kv.Value.meta.base_type) != 0 ||
                                (squeeze_group > 0 && squeeze_group == kv.Value.squeeze_group))
							{
								// Each removed entry keeps its original interval in the list so it
								// can be re-added cut off at now.
								squeezed_affairs.Add(kv);
								vlist.Add(kv.Key);
							}
						}
					}
					foreach (var offset in vlist)
					{
						affairs_.Delete(offset);
					}
					vlist.Clear();
				}

				// 受影响的action
				query_inter = actions_.GetIntervalsOverlappingWith(konow);
				// Actions are squeezed by the type mask only; no group applies.
				if (query_inter != null && (
					meta.squeeze_actions != 0
					))
				{
					foreach (var kv in query_inter)
					{
						if (kv.Value.active)
						{
							if ((meta.squeeze_actions & kv.Value.meta.base_type) != 0)
							{
								squeezed_actions.Add(kv);
								vlist.Add(kv.Key);
							}
						}
					}
					foreach (var offset in vlist)
					{
						actions_.Delete(offset);
					}
					vlist.Clear();
				}
			}

			// 如果压缩成功，则不需要设置影响状态；如果压缩失败，则设置影响状态
			if (!conflict && spec.End >= now)
            {
                affairs_.Add(
                    spec.Start,
                    spec.End,
                    new YarnData(meta, respect_group, squeeze_group, AffairBase));

            }
            else
            {
                // Reached when the interval was shortened by a conflict or ends before now, e.g.
                // spec [5, 8] with now 10; such entries are stored inactive and do not count in
                // state bits or conflict tests.
                affairs_.Add(
                    spec.Start,
                    spec.End,
                    new YarnData(meta, respect_group, squeeze_group, AffairBase, false));
            }

			// kAttachSqueeze is OR'ed into the status when the interval was shortened.
			return (uint)attach_status;
		}

        public uint AttachAction(ref List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions, uint now, Interval<uint> spec,
            YarnMeta meta, ActionBase ActionBase)
        {
			// 1. 事务与扔过来的动作有冲突则取消扔动作
			if (TestActionRespects(spec, meta))
			{
				return 0;
			}

            bool conflict = false;
			EYarnAttachStatus attach_status = EYarnAttachStatus.kAttachSuccess;

			//2. 已经过去的间隔与此事务相互影响，则压缩此事务，并标记为压缩。
			if (spec.Start < now)
			{
				// Unlike AttachAffair, a past action is shortened by squeezing affairs and
				// squeezing actions alike, each pulling the end back to its earliest overlapping
				// start.
				uint end = spec.End;
                var con = new Interval<uint>(0, end);
                var squeeze_inter = affairs_.GetIntervalsOverlappingWith(con);
				if (squeeze_inter != null)
				{
					foreach (var kv in squeeze_inter)
                    {
						if (kv.Value.active && (meta.base_type & kv.Value.meta.squeeze_affairs) != 0)
						{
							conflict = true;
                            end = Math.Max(spec.Start, Math.Min(kv.Key.Start, end));
						}
					}
				}
                squeeze_inter = actions_.GetIntervalsOverlappingWith(con);
                if (squeeze_inter != null)
                {
                    foreach (var kv in squeeze_inter)
                    {
                        if (kv.Value.active && (meta.base_type & kv.Value.meta.squeeze_actions) != 0)
                        {
                            conflict = true;
                            end = Math.Max(spec.Start, Math.Min(kv.Key.Start, end));
                        }
                    }
                }

				if (conflict)
				{
					attach_status |= EYarnAttachStatus.kAttachSqueeze;
					spec.End = end;
				}
			}

            //3. 此事动作被现在或未来动作所影响，并且存在SAME_GROUP关系，则取消此事务。
            //   更改已存在的和此事务相互影响的余下的间隔为压缩状态。
            if (spec.End >= now)
            {
                var konow = new Interval<uint>(now, now);
                var vlist = new List<Interval<uint>>();

                var query_inter = actions_.GetIntervalsOverlappingWith(konow);
                if (query_inter != null)
                {
                    foreach (var kv in query_inter)
                    {
                        if (kv.Value.active && (meta.squeeze_actions & kv.Value.meta.base_type) != 0)
                        {
                            squeezed_actions.Add(kv);
                            vlist.Add(kv.Key);
                        }
                    }
                }
                foreach (var offset in vlist)
                {
                    actions_.Delete(offset);
                }

                vlist.Clear();
            }

            if (!conflict && spec.End >= now)
            {
                actions_.Add(spec.Start, spec.End, new YarnData(meta, 0, 0, ActionBase));
            }
            else
            {
                actions_.Add(spec.Start, spec.End, new YarnData(meta, 0, 0, ActionBase, false));
            }

			return (uint)attach_status;
        }

		public bool TestAffairRespects(Interval<uint> spec, YarnMeta meta, int respect_group)
        {
            // Only affairs are checked; with a zero respect mask and a group of 0 or more nothing
            // can block, so the scan is skipped.
            var k = new Interval<uint>(spec.Start, spec.End);
            var query_inter = affairs_.GetIntervalsOverlappingWith(k);
			if (query_inter != null && (
				meta.respect_affairs != 0 ||
				respect_group < 0))
			{
				foreach (var kv in query_inter)
				{
                    if (kv.Value.active)
					{
						if ((meta.respect_affairs & kv.Value.meta.base_type) != 0 ||
							(respect_group < 0 && respect_group == kv.Value.respect_group))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool TestActionRespects(Interval<uint> spec, YarnMeta meta)
		{
            var k = new Interval<uint>(spec.Start, spec.End);
            var query_inter = affairs_.GetIntervalsOverlappingWith(k);
			if (query_inter != null)
			{
				foreach (var kv in query_inter)
				{
                    if (kv.Value.active && (meta.respect_affairs & kv.Value.meta.base_type) != 0)
					{
						return true;
					}
				}
			}

			query_inter = actions_.GetIntervalsOverlappingWith(k);
			if (query_inter != null)
			{
				foreach (var kv in query_inter)
				{
					if (kv.Value.active && (meta.respect_actions & kv.Value.meta.base_type) != 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		public void AttachSqueezedAffairs(List<KeyValuePair<Interval<uint>, YarnData>> squeezed_affairs, uint now)
        {
			// A null list is accepted and ignored.
			if (squeezed_affairs == null)
			{
				return;
			}
			foreach (var kv in squeezed_affairs)
			{
				// intval refers to the same YarnData object, so clearing active here marks the
				// payload that is re-added over [Start, now]; the list is emptied afterwards.
				YarnData intval = kv.Value;
                intval.active = false;
				affairs_.Add(kv.Key.Start, now, kv.Value);
			}
			squeezed_affairs.Clear();
        }
        public void AttachSqueezedActions(List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions, uint now)
        {
			if (squeezed_actions == null)
			{
				return;
			}
			foreach (var kv in squeezed_actions)
			{
				YarnData intval = kv.Value;
                intval.active = false;
				actions_.Add(kv.Key.Start, now, kv.Value);
			}
			squeezed_actions.Clear();
        }

        public bool SqueezeAffair(uint low, uint now, AffairBase AffairBase)
        {
			// Scans intervals overlapping [low, max uint] for the owner by reference; the first
			// match decides: an active one is replaced by an inactive copy ending at the earlier
			// of its end and now, e.g. end 100 and now 60 give [low, 60], and an inactive one
			// returns false.
			var spec = new Interval<uint>(low, UInt32.MaxValue);
			var query_inter = affairs_.GetIntervalsOverlappingWith(spec);
			if (query_inter != null)
			{
				foreach (var kv in query_inter )
				{
					if( kv.Value.userdata == AffairBase)
					{
						if (kv.Value.active)
						{
							affairs_.Delete(kv.Key);
							affairs_.Add(low, Math.Min(kv.Key.End, now), 
								new YarnData(kv.Value.meta, kv.Value.respect_group, kv.Value.squeeze_group, AffairBase, false));
							
                            return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			return false;
        }

        public bool SqueezeAction(uint low, uint now, ActionBase ActionBase)
        {
			// Same procedure as SqueezeAffair, applied to the action tree.
			var spec = new Interval<uint>(low, UInt32.MaxValue);
			var query_inter = actions_.GetIntervalsOverlappingWith(spec);
			if (query_inter != null)
			{
				foreach (var kv in query_inter)
				{
					if (kv.Value.userdata == ActionBase)
					{
						if (kv.Value.active)
						{
							actions_.Delete(kv.Key);
							actions_.Add(low, Math.Min(kv.Key.End, now),
                                new YarnData(kv.Value.meta, kv.Value.respect_group, kv.Value.squeeze_group, ActionBase, false));

							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			return false;
        }

        public bool FinishAffair(uint low, AffairBase AffairBase)
        {
            var spec = new Interval<uint>(low, UInt32.MaxValue);
            var query_inter = affairs_.GetIntervalsOverlappingWith(spec);
			if (query_inter != null)
			{
				foreach (var kv in query_inter)
				{
					if (kv.Value.userdata == AffairBase)
					{
						if (kv.Value.active)
						{
                            // Marks the owner's first match inactive in place and keeps its
                            // interval, whereas SqueezeAffair also cuts the end to now.
                            var val = kv.Value;
                            val.active = false;
							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			return false;
        }

        public bool FinishAction(uint low, ActionBase ActionBase)
        {
			var spec = new Interval<uint>(low, UInt32.MaxValue);
			var query_inter = actions_.GetIntervalsOverlappingWith(spec);
			if (query_inter != null)
			{
				foreach (var kv in query_inter)
				{
					if (kv.Value.userdata == ActionBase)
					{
						if (kv.Value.active)
						{
							var val = kv.Value;
                            val.active = false;
							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			return false;
        }

		private uint GetYarnStateBits(IntervalTree<uint, YarnData> affairs, uint when)
	    {
		    // ORs the base_type of every active interval covering when; e.g. active entries of
		    // types 0x1 and 0x4 give 0x5, and no covering entry gives 0.
		    uint retval = 0;
		    var k = new Interval<uint>(when, when);
	        var query_inter = affairs.GetIntervalsOverlappingWith(k);

		    if(query_inter != null)
		    {
				foreach (var kv in query_inter)
				{
					if (kv.Value.active)
					{
						retval |= (uint)kv.Value.meta.base_type;
					}
				}
		    }
		    return retval;
	    }

		private bool DetachYarn(IntervalTree<uint, YarnData> affairs, uint low)
		{
			var inter = new Interval<uint>(low, low);
			return affairs.Delete(inter);
		}
    }


}
