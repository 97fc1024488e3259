/*
 * Keeps the player's money in a static int, loaded from PlayerPrefs before the first scene (10000
 * when nothing is saved). AddMoney changes it and saves at once.
 */
using UnityEngine;

namespace GameManager {
  public sealed class Money {
    [RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void OnLoad() {
      if(PlayerPrefs.HasKey("money")) {
        m_money = PlayerPrefs.GetInt("money");
      } else {
        m_money = 10000;
      }
    }

    public static void AddMoney(int value) {
      m_money += value;
      PlayerPrefs.SetInt("money", m_money);
    }

    public static int money { get { return m_money; } }

    static int m_money;
  }
}
