//what an InfoCash shows
public enum InfoType {
    CASH_COST, TOKENS_COST, MY_CASH, MY_TOKENS
}
