using System;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Serialization;

// Serializable class that holds information about the game board.
[Serializable]
public class BoardInfo {
  /// <summary>
  /// Unity serializes these public fields by name, so renaming one loses values already saved in
  /// scenes or assets unless FormerlySerializedAs keeps the old name.
  /// </summary>
  [Header("Config")] public List<String> AvailableTokens;
  public Difficulty Difficulty;
  public int Offsetx;
  public int Offsety = 0;
  public int TabHeight;
  public int TabWidth;
  public int TotalColunas;
  public int TotalLinhas;

  // Totals

  [Header("Totals")] public int TotalGold;
  public int TotalMoss;
  public int TotalEarth;
  public int TotalEarthGoldNugget;
  public int TotalEarthBomb; 
  public int TotalEarthTNTBarrel;
  public int TotalEarthDynamite;
  public int TotalMetal;
  public int TotalChain;
  public int TotalIce;
  public int TotalBox;
  public int TotalImp;
  public int TotalBigRock;
  public int TotalRock;
  public int TotalStoneLava;

  public int TotalLevelItems;

  // Indica o nível de fundo que deve ser carregado para o jogo
  public int Background = 1;

  // Nível de dificuldade do mapa
  public int Level = -1;

  // Quantidade máxima de movimentos disponíveis para o mapa
  public int MovementsLimit = 100;
  /// <summary>
  /// These defaults only apply to new instances; values already saved in the inspector override
  /// them.
  /// </summary>
  public int TimeLimit = 120;
  public int MaxLevelItems = 4;
  public bool AutoCalculateScore=true;
  public bool AutoCalculateScoreTime=true;
}
