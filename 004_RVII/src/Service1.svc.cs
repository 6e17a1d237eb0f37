/*
 * Scores each shift as AccountBalance times its ShiftVal's factor times indicatorday. GetBestShift
 * ranks shifts by their own score, and GetBestUser adds each score to all four linked users and
 * ranks the totals. The methods share no state, and each returns its list highest first with
 * scores cast to int.
 */
using RVII.ModelsDTO;
using RVII.Model;
using System.Collections.Generic;
using System.Linq;

namespace RVII
{
    public class Service1 : IService1
    {
        public BestShiftsDTO GetBestShift(IEnumerable<Shift> shifts, double indicatorday)
        {
            Dictionary<int, double?> scores = new Dictionary<int, double?>();

            foreach (Shift s in shifts)
            {
                // ShiftVal must be loaded; for example, a balance of 10.5, a ShiftVal of 2 and an
                // indicatorday of 0.5 give 10.5.
                var result = s.AccountBalance * s.ShiftVal.ShiftVal * indicatorday;

                // Dictionary.Add throws on a repeated key, so shift Ids in the input must be
                // unique.
                scores.Add(s.Id, result);
            }

            // An empty input yields an empty list.
            var ranked = scores.OrderByDescending(o => o.Value).ToList();

            BestShiftsDTO bestShiftsDTO = new BestShiftsDTO()
            {
                bestUsers = new List<BestShiftDTO>()
            };

            foreach (KeyValuePair<int, double?> score in ranked)
            {
                // The int cast truncates toward zero, so 10.5 becomes 10.
                BestShiftDTO bestshift = new BestShiftDTO()
                {
                    id = score.Key,
                    result = (int)score.Value
                };

                bestShiftsDTO.bestUsers.Add(bestshift);
            }

            return bestShiftsDTO;
        }

        public BestUsersDTO GetBestUser(IEnumerable<Shift> shifts, double indicatorday)
        {
            // The key is "UserName Surname", so two users with identical names share one total.
            Dictionary<string, double?> scores = new Dictionary<string, double?>();

            foreach (Shift s in shifts)
            {
                // User, User1, User2 and User3 must all be loaded, since each receives the full
                // score.
                var result = s.AccountBalance * s.ShiftVal.ShiftVal * indicatorday;

                // If one person fills two slots of a shift, for example User and User2 with a
                // result of 50, they gain 100 from it.
                if (scores.ContainsKey(s.User.UserName + " " + s.User.Surname))
                {
                    scores[s.User.UserName + " " + s.User.Surname] = scores[s.User.UserName + " " + s.User.Surname] + result;
                }

                else
                {
                    scores.Add(s.User.UserName + " " + s.User.Surname, result);
                }

                if (scores.ContainsKey(s.User1.UserName + " " + s.User1.Surname))
                {
                    scores[s.User1.UserName + " " + s.User1.Surname] = scores[s.User1.UserName + " " + s.User1.Surname] + result;
                }

                else
                {
                    scores.Add(s.User1.UserName + " " + s.User1.Surname, result);
                }

                if (scores.ContainsKey(s.User2.UserName + " " + s.User2.Surname))
                {
                    scores[s.User2.UserName + " " + s.User2.Surname] = scores[s.User2.UserName + " " + s.User2.Surname] + result;
                }

                else
                {
                    scores.Add(s.User2.UserName + " " + s.User2.Surname, result);
                }

                if (scores.ContainsKey(s.User3.UserName + " " + s.User3.Surname))
                {
                    scores[s.User3.UserName + " " + s.User3.Surname] = scores[s.User3.UserName + " " + s.User3.Surname] + result;
                }

                else
                {
                    scores.Add(s.User3.UserName + " " + s.User3.Surname, result);
                }
            }

            var ranked = scores.OrderByDescending(o => o.Value).ToList();

            BestUsersDTO bestUsersDTO = new BestUsersDTO()
            {
                bestUsers = new List<BestUserDTO>()
            };

            foreach (KeyValuePair<string, double?> score in ranked)
            {
                // Truncation happens after summing, so 4.6 + 4.6 is reported as 9, not 8.
                BestUserDTO bestuser = new BestUserDTO()
                {
                    username = score.Key,
                    result = (int)score.Value
                };

                bestUsersDTO.bestUsers.Add(bestuser);
            }

            return bestUsersDTO;
        }
    }
}
