namespace App.Tournaments;

// Row shapes that the migrations build: column sets for CreateTable (each property becomes a
// column named after it) and seed rows for HasData. The properties that the migrations' key and
// foreign-key lambdas read carry those names; the others are named by their position.

public sealed record SoundSettings<T1, T2, T3, T4>(T1 Id, T2 Item2, T3 Item3, T4 Item4);

public sealed record ImageAsset<T1, T2, T3, T4, T5, T6>(T1 Id, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6);

public sealed record BlindTemplate2<T1, T2, T3, T4, T5>(T1 Id, T2 Item2, T3 Item3, T4 Item4, T5 Item5);

public sealed record DisplayWidget<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(
    T1 Id, T2 ClockLayoutId, T3 Item3, T4 Item4, T5 Item5, T6 Item6, T7 Item7, T8 Item8, T9 Item9,
    T10 Item10, T11 Item11, T12 Item12, T13 Item13);

public sealed record LeaderboardEntry2<T1, T2, T3, T4, T5, T6, T7, T8, T9>(
    T1 Id, T2 PlayerId, T3 Item3, T4 Item4, T5 Item5, T6 Item6, T7 Item7, T8 Item8, T9 Item9);

public sealed record TournamentSettings<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(
    T1 Id, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6, T7 Item7, T8 Item8, T9 Item9, T10 Item10);

public sealed record PrizeDraw<T1, T2, T3, T4, T5, T6, T7, T8>(
    T1 Id, T2 TournamentId, T3 Item3, T4 Item4, T5 Item5, T6 Item6, T7 Item7, T8 Item8);

public sealed record TableRecord<T1, T2, T3, T4, T5>(T1 Id, T2 TournamentId, T3 Item3, T4 Item4, T5 Item5);

public sealed record SeatRecord<T1, T2, T3, T4, T5, T6, T7>(
    T1 Id, T2 TableId, T3 Item3, T4 PlayerId, T5 Item5, T6 Item6, T7 Item7);

public sealed record TournamentTimerState<T1, T2, T3, T4, T5, T6>(
    T1 TournamentId, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6);

public sealed record BlindLevelSummary<T1, T2, T3, T4, T5, T6, T7>(
    T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6, T7 Item7);

public sealed record TournamentRecord2<T1, T2, T3, T4, T5, T6, T7, T8>(
    T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6, T7 Item7, T8 Item8);

public sealed record TournamentSeries<T1, T2, T3, T4, T5>(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5);
